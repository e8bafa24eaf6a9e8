/*
 * Packs group objects into a zip archive and reads them back, and builds group objects from single
 * room objects or sanitary catalog items. Saving stages everything in a fresh GUID-named folder
 * under the temp path. That folder receives a preview image, the textures of all materials, and
 * either one GroupObject.vcm written by Serializer or a binary-serialized list in
 * GroupObjects.vcm; the folder is then zipped to the target file and deleted. Loading copies the
 * archive into its own temp folder, extracts it, deserializes whichever .vcm file is present,
 * points file textures into that folder and leaves the folder in place. Version corrections and
 * thumbnail rendering run through operations looked up by ID in Get.OperationManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.Diagnostics;
using System.Drawing.Imaging;
using Priteza.Framework.Util.ZipCompression.Zip;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Document;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.Util
{
    public class GroupObjectUtil
    {
        /// <summary>
        /// The single object is wrapped in a list and goes through the list overload, which stores
        /// a one-element list as GroupObject.vcm.
        /// </summary>
        public static void SaveToVeltaZaFile(string fileName, Datamodel.Architect.GroupObjects.GroupObject groupObject)
        {
            List<Datamodel.Architect.GroupObjects.GroupObject> groupObjects = new List<GroupObject>();
            groupObjects.Add(groupObject);
            SaveToVeltaZaFile(fileName, groupObjects);
        }

        /// <summary>
        /// A null or empty list returns without creating anything. Any other failure is reported
        /// through ErrorManager and then thrown again to the caller.
        /// </summary>
        public static void SaveToVeltaZaFile(string fileName, List<Datamodel.Architect.GroupObjects.GroupObject> groupObjects)
        {
            try
            {
                using (new WaitCursor())
                {
                    if (groupObjects == null || groupObjects.Count == 0)
                    {
                        return;
                    }

                    //archive folder name
                    string archiveTempDirectory = Path.Combine(Get.PritezaSettings.TempPath, Guid.NewGuid().ToString());

                    //create temp archive folder
                    if (!(Directory.Exists(archiveTempDirectory)))
                    {
                        Directory.CreateDirectory(archiveTempDirectory);
                    }

                    // Preview failures are swallowed inside SaveGroupObjectPreviewImage, so a
                    // missing preview does not stop the save.
                    SaveGroupObjectPreviewImage(groupObjects, archiveTempDirectory);

                    //copy the textures of the objects to the archive directory and fix the texture sources
                    CopyTexturesOfImportedObject3D(groupObjects, archiveTempDirectory);

                    //save the objects as one file
                    if (groupObjects[0].Details == null)
                    {
                        // Only the first group object's details are touched; its thumbnail name
                        // becomes the target file name without extension, e.g. a target kit.zip
                        // gives kit.
                        groupObjects[0].Details = new CustomMuralDetails();
                    }
                    //fix the thumbnail
                    groupObjects[0].Details.ThumbnailFileName = Path.GetFileNameWithoutExtension(fileName);
                    // The archive layout depends on the count: one object goes through Serializer
                    // into GroupObject.vcm, and several go through BinaryFormatter as a whole list
                    // into GroupObjects.vcm. LoadVeltaZaFiles looks for GroupObjects.vcm first.
                    if (groupObjects.Count == 1)
                    {
                        Serializer.SaveGroupObject(groupObjects[0], archiveTempDirectory + "\\GroupObject.vcm", true);
                    }
                    else
                    {
                        FileStream fileStream = System.IO.File.Create(archiveTempDirectory + "\\GroupObjects.vcm");
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Serialize(fileStream, groupObjects);
                        fileStream.Close();

                    }

                    //compress the folder
                    ZipCompressionHelper zip = new ZipCompressionHelper();
                    // The whole staging folder, including the preview and the copied textures, is
                    // packed into fileName.
                    zip.CreateZip(fileName, archiveTempDirectory, true, "", "*", false);

                    //delete the temp folder
                    try
                    {
                        // A failed cleanup is ignored, so an archive that was already written is
                        // not reported as a failed save.
                        Directory.Delete(archiveTempDirectory, true);
                    }
                    catch (Exception) { }

                }
            }
            catch (Exception exception)
            {
                ErrorManager.Report("GroupObjectUtil::SaveToVeltaZa", "Cannot save group", exception, "", true);
                throw exception;
            }
        }

        /// <summary>
        /// Writes preview.jpg into the staging folder. A first group with exactly one child and one
        /// room object whose sanitary thumbnail exists on disk reuses that file. Otherwise the
        /// registered thumbnail operation renders the first group object. When that operation is
        /// not registered, or any step throws, no preview is written.
        /// </summary>
        private static void SaveGroupObjectPreviewImage(List<GroupObject> groupObjects, string saveDirectory)
        {
            try
            {
                string previewFile = System.IO.Path.Combine(saveDirectory, "preview.jpg");
                List<Priteza.Datamodel.Architect.RoomObject> roomObjects = groupObjects[0].RoomObjects;
                if (groupObjects[0].Children.Count == 1 && roomObjects.Count == 1 && roomObjects[0].SanitaryObject != null && File.Exists(roomObjects[0].SanitaryObject.ThumbnailFileName))
                {
                    File.Copy(roomObjects[0].SanitaryObject.ThumbnailFileName, previewFile);
                    return;
                }

                String operationID = "Image ElneNo::GenerateThumbnail(Object3D)";
                if (Get.OperationManager.Exist(operationID))
                {
                    System.Drawing.Image image = (System.Drawing.Image)Get.OperationManager.Execute(operationID, groupObjects[0]);
                    image.Save(previewFile, System.Drawing.Imaging.ImageFormat.Png);
                }

                
            }
            catch (Exception)
            {
                // the icon for this object will not be saved
            }
        }

        /// <summary>
        /// Each room object becomes its own group object; a single one takes the one-object path,
        /// and several are saved as a list.
        /// </summary>
        public static void SaveToVeltaZaFile(string fileName, IList<RoomObject> roomObjects)
        {
            if (roomObjects.Count == 1)
            {
                GroupObject groupObject = CreateGroupObject(roomObjects[0]);
                SaveToVeltaZaFile(fileName, groupObject);
                return;
            }

            List<GroupObject> groupObjects = new List<GroupObject>();

            foreach (RoomObject roomObject in roomObjects)
            {
                groupObjects.Add(CreateGroupObject(roomObject));
            }
            SaveToVeltaZaFile(fileName, groupObjects);
        }

        /// <summary>
        /// The new group's details get the room object's order number, its price as a double in the
        /// default currency, its brand and its series. The group gets a DefaultConnector and the
        /// room object's default mounting height.
        /// </summary>
        private static GroupObject CreateGroupObject(RoomObject roomObject)
        {
            GroupObject groupObject = new GroupObject();
            groupObject.Details.OrderNumber = roomObject.OrderNumber;
            groupObject.Details.Price = new Price((double)roomObject.Price, Currency.Default);
            groupObject.Details.Manufacturer = roomObject.Brand;
            groupObject.Details.Series = roomObject.Series;
            groupObject.Connector = new DefaultConnector();
            groupObject.Add(roomObject);
            groupObject.SetDefaultMountingHeight(roomObject.GetDefaultMountingHeight());
            return groupObject;
        }

        /// <summary>
        /// copy the textures of the object in a new folder and fix the file sources
        /// </summary>
        private static void CopyTexturesOfImportedObject3D(GroupObject groupObject, String targetPath, string imgRelativFolder = @"_Textures\GroupObject")
        {
            // Only IOException is caught and reported here; any other exception reaches the
            // caller.
            try
            {
                CopyTexturesHere(groupObject, targetPath, imgRelativFolder);
            }
            catch (IOException ex)
            {
                ErrorManager.Report("GroupObjectUtil::CopyTexturesOfImportedObject3D", ex);
            }
        }

        /// <summary>
        /// The whole loop shares one try, so an IOException on one group object is reported and the
        /// group objects after it are not processed.
        /// </summary>
        private static void CopyTexturesOfImportedObject3D(List<GroupObject> groupObjects, String targetPath, string imgRelativFolder = @"_Textures\GroupObject")
        {
            try
            {
                foreach (GroupObject groupObject in groupObjects)
                {
                    CopyTexturesHere(groupObject, targetPath, imgRelativFolder);
                }
            }
            catch (IOException ex)
            {
                ErrorManager.Report("GroupObjectUtil::CopyTexturesOfImportedObject3D", ex);
            }
        }

        /// <summary>
        /// Backs up the textures of every material the group uses into targetPath under
        /// imgRelativFolder, through SavedGroupObjectTextureSourceFactory. A new UniqueFilesWriter
        /// is created for each group object, so its UseFirstAdded policy applies within that
        /// object's files.
        /// </summary>
        private static void CopyTexturesHere(GroupObject groupObject, string targetPath, string imgRelativFolder)
        {
            List<Material> materials = groupObject.GetMaterials();
            FileUtils.UniqueFilesWriter writer = new FileUtils.UniqueFilesWriter(targetPath, FileUtils.UniqueFilesWriter.SameFilesPolicyType.UseFirstAdded);
            foreach (Material material in materials)
            {
                MaterialsHelper.CopyBackupTextures(material, writer, SavedGroupObjectTextureSourceFactory.Instance, imgRelativFolder, false);
            }
        }

        /// <summary>
        /// Returns the first loaded group object, or null when none loaded; the preview path and
        /// the temp folder are discarded.
        /// </summary>
        public static GroupObject LoadVeltaZaFile(string fileName, bool invalidateImmediately = true)
        {
            List<GroupObject> groupObjects = LoadVeltaZaFiles(fileName, invalidateImmediately);
            return groupObjects.Count > 0 ? groupObjects[0] : null;
        }

        public static GroupObject LoadVeltaZaFile(string fileName, out string objectPreviewFile, bool invalidateImmediately = true)
        {
            string tempDirectory;
            List<GroupObject> groupObjects = LoadVeltaZaFiles(fileName, out objectPreviewFile, out tempDirectory, invalidateImmediately);
            return groupObjects.Count > 0 ? groupObjects[0] : null;

        }

        /// <summary>
        /// This overload takes no invalidation flag, so the loaded objects are always invalidated
        /// immediately.
        /// </summary>
        public static GroupObject LoadVeltaZaFile(string fileName, out string objectPreviewFile, out string tempDirectory)
        {
            List<GroupObject> groupObjects = LoadVeltaZaFiles(fileName, out objectPreviewFile, out tempDirectory);
            return groupObjects.Count > 0 ? groupObjects[0] : null;

        }

        public static List<GroupObject> LoadVeltaZaFiles(string fileName, bool invalidateImmediately = true)
        {
            string objectPreviewFile, tempDirectory;
            return LoadVeltaZaFiles(fileName, out objectPreviewFile, out tempDirectory, invalidateImmediately);
        }

        /// <summary>
        /// Failures inside the try are reported and not rethrown, and whatever was collected up to
        /// that point is returned, possibly an empty list. Both out parameters start as empty
        /// strings. tempDirectory is set before any file work, and the folder is not deleted here,
        /// because the relocated textures and the preview live in it.
        /// </summary>
        public static List<GroupObject> LoadVeltaZaFiles(string fileName, out string objectPreviewFile, out string tempDirectory, bool invalidateImmediately = true)
        {
            objectPreviewFile = string.Empty;
            tempDirectory = string.Empty;
            List<GroupObject> groupObjects = new List<GroupObject>();

            try
            {
                string tempUniqueName = Guid.NewGuid().ToString();
                tempDirectory = Path.Combine(Get.PritezaSettings.TempPath, tempUniqueName);
                // The input archive is copied under a fixed name into the temp folder, extracted
                // from there, and the copy is deleted afterwards.
                string tempArhivePath = tempDirectory + "\\" + "__arhive.zip";

                if (!(Directory.Exists(tempDirectory)))
                {
                    Directory.CreateDirectory(tempDirectory);
                }

                //copy the file and change the extention
                System.IO.File.Copy(fileName, tempArhivePath, true);

                //extract the group object to the temp folder
                ZipCompressionHelper zip = new ZipCompressionHelper();
                zip.ExtractZip(tempArhivePath, tempDirectory);
                // GroupObjects.vcm takes precedence; GroupObject.vcm is read only when no list
                // file was extracted.
                if (File.Exists(tempDirectory + "\\" + "GroupObjects.vcm"))
                {
                    //load the objects from the temp folder
                    try
                    {
                        FileStream fileStream = new FileStream(tempDirectory + "\\" + "GroupObjects.vcm", FileMode.Open);
                        BinaryFormatter formatter = new BinaryFormatter();
                        List<GroupObject> objects = (List<GroupObject>)formatter.Deserialize(fileStream);
                        fileStream.Close();

                        //old priteza versions need some corrections and replacements
                        foreach (GroupObject groupObject in objects)
                        {
                            CorrectOldGroupObject(groupObject);
                        }
                        groupObjects.AddRange(objects);
                    }
                    catch (Exception exception)
                    {
                        ErrorManager.Report("GroupObjectUtil::LoadVeltaZaFiles", "Cannot load collection of tiles", exception, "", true);
                        // The rethrown exception lands in the outer catch below, which reports it
                        // too and lets the method return the list as it stands.
                        throw exception;
                    }
                }
                else if (File.Exists(tempDirectory + "\\" + "GroupObject.vcm"))
                {
                    //load the object from the temp folder
                    GroupObject groupObject = LoadGroupObject(tempDirectory + "\\" + "GroupObject.vcm");

                    if (groupObject != null)
                    {
                        groupObjects.Add(groupObject);
                    }
                }

                ///--- relocate the file source of the textures

                //the file sources
                foreach (GroupObject groupObject in groupObjects)
                {
                    List<Material> materials = groupObject.GetMaterials();
                    foreach (Priteza.Datamodel.Materials.Material material in materials)
                    {
                        //the texture sources
                        List<MaterialParameter> textureList = material.GetTextureParameters();

                        foreach (MaterialParameter texture in textureList)
                        {
                            // no backup text
                            FileTextureSource fileSource = ((MaterialTexture)texture.Value).Source as FileTextureSource;
                            // File-based textures are replaced by user-image sources under
                            // tempDirectory, e.g. a RelativeFilename of
                            // _Textures\GroupObject\tile.png becomes
                            // tempDirectory\_Textures\GroupObject\tile.png. Other source kinds
                            // keep their value.
                            if (fileSource != null)
                            {
                                texture.Value = new MaterialTexture(new UserImageTextureSource(tempDirectory + "\\" + fileSource.RelativeFilename));
                            }
                        }
                    }

                    // Every loaded group object gets a fresh DefaultConnector, replacing the
                    // stored one.
                    groupObject.Connector = new DefaultConnector();
                }

                if (File.Exists(Path.Combine(tempDirectory, "preview.jpg")))
                {
                    objectPreviewFile = Path.Combine(tempDirectory, "preview.jpg");
                }

                //Clean files and folders
                System.IO.File.Delete(tempArhivePath);

                // Only the archive copy and the .vcm files are removed. Textures and the preview
                // stay in tempDirectory, because the loaded materials and objectPreviewFile point
                // there.
                if (File.Exists(tempDirectory + "\\" + "GroupObject.vcm"))
                {
                    File.Delete(tempDirectory + "\\" + "GroupObject.vcm");
                }

                if (File.Exists(tempDirectory + "\\" + "GroupObjects.vcm"))
                {
                    File.Delete(tempDirectory + "\\" + "GroupObjects.vcm");
                }
            }
            catch (Exception exception)
            {
                ErrorManager.Report("GroupObjectUtil::LoadVeltaZa", "Cannot load ,VeltaZa", exception, "", true);
            }

            // Runs even after a failure in the try, over whatever objects were collected. Children
            // without a connector get a DefaultConnector before the optional Create invalidation
            // through ChangeManager.
            foreach (GroupObject groupObject in groupObjects)
            {
                  foreach(RoomElement element in groupObject.Children)
                {
                    if (element.Connector == null)
                    {
                        element.Connector = new DefaultConnector();
                    }
                }
                if (invalidateImmediately)
                {
                    ChangeManager.InvalidateImmediately(groupObject, ChangeAspect.Create);
                }
            }

            return groupObjects;
        }

        /// <summary>
        /// groupFileName is combined with CustomMuralsPath, and Path.Combine returns a rooted
        /// second argument unchanged, so a full path such as the extracted temp file is read in
        /// place. The thumbnail name replaces .vcm with .jpg, and the version correction runs
        /// before the object is returned. Any exception is shown in an error message box and yields
        /// null.
        /// </summary>
        public static GroupObject LoadGroupObject(String groupFileName)
        {
            string previewFile = groupFileName.Replace(".vcm", ".jpg");
            string full3DModelPath = System.IO.Path.Combine(Get.PritezaSettings.CustomMuralsPath, groupFileName);
            GroupObject groupObject;
            try
            {
                using (new WaitCursor())
                {
                    groupObject = Serializer.LoadGroupObject(full3DModelPath);
                    if (groupObject.Details != null)
                    {
                        groupObject.Details.ThumbnailFileName = previewFile;
                    }
                    CorrectOldGroupObject(groupObject);
                }
            }
            catch (Exception)
            {
                Priteza.Framework.UI.PritezaMessageBox.Show(FrameworkStrings.CANNOT_OPEN_FILE + " " + full3DModelPath + "\r\n" + FrameworkStrings.FORMAT_IS_NOT_SUPPORTED +
                    ".", Priteza.Framework.UI.PritezaMessageBoxTypes.Error);
                return null;
            }
            return groupObject;
        }

        /// <summary>
        /// Hands the object to the operation registered under this ID; when none is registered, the
        /// object is left as it is.
        /// </summary>
        private static void CorrectOldGroupObject(GroupObject groupObject)
        {
            String operationID = "void RoomEditor::CorrectOldGroupObject(GroupObject)";
            if (Get.OperationManager.Exist(operationID))
            {
                Get.OperationManager.Execute(operationID, groupObject);
            }
        }

        /// <summary>
        /// Creates the target directory when needed and copies textures into CustomMuralsPath under
        /// relativFolder\_textures\ plus the file name without extension. It then renders a
        /// thumbnail from DeepClone of the group and serializes the group. The thumbnail path is
        /// filePath with .vcm replaced by .jpg, e.g. sink.vcm gives sink.jpg. A null image skips
        /// only the image file, and the name is still stored. Errors are reported and not rethrown.
        /// </summary>
        public static void SaveGroupObject(GroupObject groupObject, string filePath, string relativFolder)
        {
            try
            {
                string directory = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                CopyTexturesOfImportedObject3D(groupObject, Get.PritezaSettings.CustomMuralsPath, relativFolder + @"\_textures\" + Path.GetFileNameWithoutExtension(filePath));

                //generate and save thumbnail
                System.Drawing.Image image = (System.Drawing.Image)Get.OperationManager.Execute("Image ElneNo::GenerateThumbnail(Object3D)", groupObject.DeepClone());
                groupObject.Details.ThumbnailFileName = filePath.Replace(".vcm", ".jpg");

                if (image != null)
                {
                    image.Save(groupObject.Details.ThumbnailFileName, ImageFormat.Png);
                }

                Serializer.SaveGroupObject(groupObject, filePath, true);
            }
            catch (Exception exception)
            {
                ErrorManager.Report("GroupObjectUtil::SaveGroupObject", exception);
            }
        }

        /// <summary>
        /// Builds a one-object group from a catalog item. The RoomObject is created from the
        /// sanitary item, given a DefaultConnector and reset to its size. The group's details take
        /// the item's name, order number and price, its series name, and the brand name of the
        /// series' database.
        /// </summary>
        public static GroupObject ConvertISanitaryToGroupObject(ISanitary sanitary)
        {

            RoomObject roomObject = new RoomObject(sanitary, true);
            roomObject.Connector = new DefaultConnector();
            roomObject.ResetSize();

            GroupObject groupObject = new GroupObject();
            groupObject.Details.OrderNumber = sanitary.OrderNumber;
            groupObject.Details.Name = sanitary.Name;
            groupObject.Details.Price = new Price((double)sanitary.Price, Currency.Default);
            groupObject.Details.Manufacturer = sanitary.Series.Database.BrandName;
            groupObject.Details.Series = sanitary.Series.Name;
            groupObject.Connector = new DefaultConnector();
            groupObject.Add(roomObject);
            // The group's mounting height follows the wrapped object, as in CreateGroupObject.
            groupObject.SetDefaultMountingHeight(roomObject.GetDefaultMountingHeight());
            return groupObject;
        }

    }
}
