/*
 * Uploads media to the online service in chunks and reports every outcome through events, so a
 * caller subscribes before starting a procedure. Each public Uploading...Procedure opens a service
 * client, fills a type-specific info through FillInfo and hands the service's methods to
 * UploadSharedElement. UploadSharedElement checks permission, streams the main file, the preview
 * and the optional project data file through UploadItemAndMedia, then finalizes; the video
 * procedure runs the same steps inline. The static CancelUpload flag is shared by every instance
 * and polled between chunks. The CreateUploadItem overloads build the item these procedures take
 * and choose its UploadingMode.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.Panorama;
using Priteza.Framework.Panorama.Rendering;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework.Util.JSON;
using Priteza.Geom3D.Objects3d;
using Priteza.Web.Services;
using Priteza.Web.Services.Model;
using Priteza.Web.Services.Model.Media;
using Path = System.IO.Path;
using String = System.String;

namespace Priteza.MiroTo.OnlineServices
{
    public class UploadPriteza360ServiceUtils
    {
        /// <summary>
        /// Static, so one flag governs every instance and upload. This class only reads it: while
        /// it is true, each upload ends after its first chunk until a caller sets it back to false.
        /// </summary>
        public static bool CancelUpload { get; set; }

        /// <summary>
        /// Receives the id returned by the service's finalize call and the mode of the item just
        /// uploaded.
        /// </summary>
        public delegate void UploadFinishedDelegate(String itemId, UploadingModes uploadingMode);

        public event UploadFinishedDelegate UploadFinishedEvent;

        public delegate void UploadingErrorDelegate(Exception exc);

        public event UploadingErrorDelegate UploadingErrorEvent;

        /// <summary>
        /// Every call in this class passes a chunk count (file length divided by the buffer size),
        /// except the first call of the video procedure, which passes the byte length.
        /// </summary>
        public delegate void SetMaxProgressBarDelegate(Int32 value);

        public event SetMaxProgressBarDelegate SetMaxProgressBarEvent;

        /// <summary>
        /// Every call in this class passes 0, so the argument carries no position; each call stands
        /// for one chunk sent.
        /// </summary>
        public delegate void UpdateProgressBarDelegate(Int32 value);

        public event UpdateProgressBarDelegate UpdateProgressBarEvent;

        public delegate void ShowWarningMessageBoxDelegate(String message);

        public event ShowWarningMessageBoxDelegate ShowWarningMessageBoxEvent;

        public delegate DialogResult ShowMessageBoxDelegate(String message);

        public event ShowMessageBoxDelegate ShowQuestionMessageBoxEvent;

        public event Action EnableControlsEvent;

        /// <summary>
        /// Announces the file, streams it in blocks and signals completion only through endAction.
        /// The attached name is the file's own name unless newFileName is non-empty, and preAction
        /// gets the info before any block. With a 100,000-byte buffer a 250,000-byte file goes as
        /// 100,000, 100,000 and 50,000 bytes. A cancel returns without endAction, which is how
        /// callers tell a finished stage from a cancelled one.
        /// </summary>
        private void UploadItemAndMedia<TInfo>(String path, TInfo preInfo, Action<TInfo> preAction, Action<byte[]> uploadAction, Action endAction, String newFileName = "") where TInfo : PublishingInfo
        {
            var bufferSize = ModuleProperties.Instance.UploadBufferSize;
            var buffer = new Byte[bufferSize];

            FileInfo fileInfo = new FileInfo(path);
            preInfo.AttachedFileName = Path.GetFileName(path);
            if (!String.IsNullOrEmpty(newFileName))
            {
                preInfo.AttachedFileName = newFileName;
            }
            preInfo.AttachedFileSize = (Int32)fileInfo.Length;
            preAction.Invoke(preInfo);

            Int32 blockDataCount;
            using (FileStream fileStream = fileInfo.OpenRead())
            {
                // Read may return fewer bytes than the buffer holds, so only the first
                // blockDataCount bytes are copied out; otherwise the last block would carry bytes
                // left from the previous read.
                blockDataCount = fileStream.Read(buffer, 0, buffer.Length);
                while (blockDataCount != 0)
                {
                    uploadAction.Invoke(buffer.Take(blockDataCount).ToArray());

                    blockDataCount = fileStream.Read(buffer, 0, buffer.Length);

                    // The check sits after the next read, so a non-empty file sends at least one
                    // block before a cancel takes effect; returning skips endAction while the
                    // using still closes the stream. An empty file sends no block and reaches
                    // endAction.
                    if (CancelUpload)
                    {
                        return;
                    }
                    UpdateProgressBarEvent?.Invoke(0);
                }
            }
            endAction.Invoke();
        }

        #region Upload

        /// <summary>
        /// Finds the project's JSON data file that goes up as an additional file, or returns null
        /// to skip it. VeltaZa objects and PDFs always save the current document to Data under its
        /// folder and use that file. Other modes save it only when the item's file lies under the
        /// document folder, otherwise look in the file's own project folder, and return null when
        /// no file exists at the chosen path.
        /// </summary>
        private String GetPritezaProjectFilePath(UploadPriteza360Item uploadPriteza360Item)
        {
            var projectDataFolder = Get.Document.FolderPath;
            // Example: with FolderPath C:\Proj\House and a document file whose name without
            // extension is House, the path is C:\Proj\House\Data\House followed by
            // JSONRoomDataBuilder.FileExtension.
            var projectDataFileName = Path.Combine(projectDataFolder, 
                "Data", Path.GetFileNameWithoutExtension(Get.Document.FileName) + JSONRoomDataBuilder.FileExtension);

            if (uploadPriteza360Item.UploadingMode == UploadingModes.VeltaZaObject ||
                uploadPriteza360Item.UploadingMode == UploadingModes.Pdf)
            {
                JSONRoomDataBuilder.Instance.Save(projectDataFileName, Get.Document);
                return projectDataFileName;
            }
            else
            {
                //Check if File to upload is our Current Loaded Project
                //We consider a project file to be the current loaded file if the path of the project file is in the same root as the main drawing file
                if (IsInDirectory(uploadPriteza360Item.FilePath, Get.Document.FolderPath))
                {
                    //Save project data file, as we know that this is the master JSON File
                    JSONRoomDataBuilder.Instance.Save(projectDataFileName, Get.Document);
                }
                else
                {
                    // A relative path skips this and keeps the current document's data file path,
                    // which is then used only if that file already exists.
                    if (System.IO.Path.IsPathRooted(uploadPriteza360Item.FilePath))
                    {
                        //Calculate the top level folder of the project the file to upload belongs to
                        String projectFolder = new DirectoryInfo(Path.GetDirectoryName(uploadPriteza360Item.FilePath)).Parent.FullName;
                        projectDataFileName = Path.Combine(projectFolder, "Data", Path.GetFileNameWithoutExtension(projectFolder) + JSONRoomDataBuilder.FileExtension);
                    }
                }

                if (!File.Exists(projectDataFileName))
                {
                    //Doesn't exist
                    return null;
                }

                return projectDataFileName;
            }
        }
        /// <summary>
        /// Tests containment by path prefix after resolving both to full paths, ignoring case, so
        /// any depth below the folder counts. The separator added to the folder keeps
        /// C:\Proj\House2\a.jpg from matching C:\Proj\House; trimming first keeps a folder given
        /// with a trailing separator from ending in two.
        /// </summary>
        private static bool IsInDirectory(string fileName, string parentDirectory)
        {
            // Get the full path of both the file and the directory
            string filePath = Path.GetFullPath(fileName);
            string dirPath = Path.GetFullPath(parentDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

            // Check if the file path starts with the directory path
            return filePath.StartsWith(dirPath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Uploads a video with the same stages as UploadSharedElement, written out for the video
        /// service: permission, file chunks, a PNG preview, then finalize. No project data file is
        /// sent, whatever IncludeProjectItemsInfo says. Nested handlers make the finished event
        /// fire only after an uncancelled, error-free run and dispose the client on every exit.
        /// </summary>
        public void UploadingPritezaVideoProcedure(UploadPriteza360Item priteza360Item)
        {
            DisposableUserVideoServiceClient service = null;
            try
            {
                service = ProxyServicesAccessHelper.ConnectToUserVideoService();

                // 10 is the only code that allows the upload; any other becomes a warning through
                // ProcessUploadErrorCode, and the return still passes the outer finally, which
                // disposes the client.
                Int32 permission = service.GetUploadPermission(Priteza360Helper.GetCustomerInfo(false));
                if (permission != 10)
                {
                    ProcessUploadErrorCode(permission);
                    return;
                }

                String sizeStr = String.Empty;
                Int32 sizeX = 0;
                Int32 sizeY = 0;

                FileInfo fileInfo = new FileInfo(priteza360Item.FilePath);
                long length = fileInfo.Length;
                SetMaxProgressBarEvent?.Invoke((Int32)length);

                Int32 bufferSize = ModuleProperties.Instance.UploadBufferSize;
                // Integer division drops a partial last chunk: a 2,500,000-byte file with a
                // 1,000,000-byte buffer gives 2, while three chunks are sent and three progress
                // calls fire.
                Int32 progressCount = (Int32)(length / bufferSize);              
                SetMaxProgressBarEvent?.Invoke(progressCount);

                var isExceptionRaised = false;
                var finalElementId = String.Empty;

                try
                {
                    using (FileStream fileStream = fileInfo.OpenRead())
                    {
                        VideoInfo videoInfo = new VideoInfo()
                        {
                            FileSize = (Int32)fileStream.Length,
                            Name = priteza360Item.Name,
                            Description = priteza360Item.Description,
                            Album = priteza360Item.Album,
                            Company = priteza360Item.Company,
                            Collection = priteza360Item.Collection,
                            Keywords = priteza360Item.Keywords,
                            RenderQuality = RenderQuality.HD1080p,
                            ResolutionX = sizeX,
                            ResolutionY = sizeY,
                            PrivacyTypeID = (Int32)priteza360Item.PrivacyType,
                            Password = priteza360Item.Password,
                            PublishPritezaVersion = ProductVersionInfo.ProductVersion,
                            AdditionalInfo = priteza360Item.AdditionalInfo,
                            IncludeProjectItemsInfo = priteza360Item.IncludeProjectItemsInfo,
                            RelativeProjectPath = Priteza360Helper.GetRelativeProjectFolder(priteza360Item.FilePath)
                        };
                        // The upload is opened with the metadata before any chunk; a failure here
                        // reaches UploadingErrorEvent through the outer catch without any cancel
                        // call.
                        service.StartVideoUploading(videoInfo);
                        try
                        {
                            Byte[] buffer = new Byte[bufferSize];

                            Int32 blockDataCount = fileStream.Read(buffer, 0, buffer.Length);
                            while (blockDataCount != 0)
                            {
                                service.UploadNextVideoFileChunk(buffer.Take(blockDataCount).ToArray());

                                blockDataCount = fileStream.Read(buffer, 0, buffer.Length);

                                UpdateProgressBarEvent?.Invoke(0);

                                // Returning here passes both finally blocks: the first sees
                                // CancelUpload and calls CancelVideoUploading, so no finished
                                // event fires, and the second disposes the client.
                                if (CancelUpload)
                                {
                                    return;
                                }
                            }

                            // A .jpg with the video's base name beside it replaces the item's
                            // preview: C:\Clips\walk.mp4 looks for C:\Clips\walk.jpg. With no such
                            // file and a null PreviewImage, Save below throws and the run ends in
                            // UploadingErrorEvent.
                            var thumbnailFileName = Path.GetDirectoryName(priteza360Item.FilePath) + "\\" + Path.GetFileNameWithoutExtension(priteza360Item.FilePath) + ".jpg";

                            Image thumbnail = priteza360Item.PreviewImage;
                            if (File.Exists(thumbnailFileName))
                            {
                                thumbnail = ImageUtil.DecodeVsJpeg(thumbnailFileName, true);
                            }

                            using (MemoryStream ms = new MemoryStream())
                            {
                                thumbnail.Save(ms, ImageFormat.Png);
                                // Save leaves the stream at its end; without the rewind the first
                                // Read returns 0 and no preview chunk is sent.
                                ms.Seek(0, SeekOrigin.Begin);
                                blockDataCount = ms.Read(buffer, 0, buffer.Length);
                                while (blockDataCount != 0)
                                {
                                    service.UploadNextVideoPreviewFileChunk(buffer.Take(blockDataCount).ToArray());

                                    blockDataCount = ms.Read(buffer, 0, buffer.Length);

                                    if (CancelUpload)
                                    {
                                        return;
                                    }
                                }
                            }
                            // Only a full run reaches this call; its id is what the finished event
                            // carries.
                            finalElementId = service.FinalizeSharedElementUploading();
                        }
                        catch (OperationCanceledException opExc)
                        {
                            isExceptionRaised = true;
                            service.CancelVideoUploading();
                            throw opExc;
                        }
                    }
                } catch (Exception exception)
                {
                    isExceptionRaised = true;
                    throw exception;
                }
                finally
                {
                    if (CancelUpload) { service.CancelVideoUploading(); }
                    if (!CancelUpload && !isExceptionRaised)
                    {
                        UploadFinishedEvent?.Invoke(finalElementId, priteza360Item.UploadingMode);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
            catch (Exception ex)
            {
                UploadingErrorEvent?.Invoke(ex);
            }
            finally
            {
                if (service != null) { service.Dispose(); }
            }
        }

        /// <summary>
        /// Pictures send no preview chunk, so only the file and, when asked for, the project data
        /// file go up; the cancel action is the service's CancelPanoramaUploading.
        /// </summary>
        public void UploadingPictureProcedure(UploadPriteza360Item item)
        {
            Report(() =>
            {
                using (var service = ProxyServicesAccessHelper.ConnectToUserPictureService())
                {
                    var info = FillInfo(new PictureInfo { FileExtension = Path.GetExtension(item.FilePath), RoomType = item.RoomType, RelativeProjectPath = Priteza360Helper.GetRelativeProjectFolder(item.FilePath) }, item);
                    UploadSharedElement(item, item.FilePath, info, service.GetUploadPermission, service.StartPictueUploading, service.UploadNextPictureFileChunk, null,
                        service.StartAdditionalFileUploading, service.UploadNextAdditionalFileChunk, service.FinalizeSharedElementUploading, service.CancelPanoramaUploading);
                }
            });
        }

        /// <summary>
        /// Same run as a picture without the file extension; replace is only forwarded to
        /// StartPanoramaUploading.
        /// </summary>
        public void UploadingPanoramaProcedure(UploadPriteza360Item item, Boolean replace = false)
        {
            Report(() =>
            {
                using (var service = ProxyServicesAccessHelper.ConnectToPanoramaService())
                {
                    var info = FillInfo(new PanoramaInfo { RoomType = item.RoomType, RelativeProjectPath = Priteza360Helper.GetRelativeProjectFolder(item.FilePath) }, item);
                    UploadSharedElement(item, item.FilePath, info, service.GetUploadPermission, i => service.StartPanoramaUploading(i, replace), service.UploadNextPanoramaFileChunk, null,
                        service.StartAdditionalFileUploading, service.UploadNextAdditionalFileChunk, service.FinalizeSharedElementUploading, service.CancelPanoramaUploading);
                }
            });
        }

        /// <summary>
        /// The project folder goes up packed as a .vpr archive.
        /// </summary>
        public void UploadingProjectProcedure(UploadPriteza360Item item)
        {
            // The archive goes to the temp folder under the item file's base name, so a FilePath
            // named House gives House.vpr there. Exporting runs inside Report so its failures
            // reach UploadingErrorEvent.
            String zipFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(item.FilePath) + ".vpr");
            Report(() =>
            {
                MainPritezaOperations.ExportToVpr(zipFile, item.ProjectRecord.ProjectFolder, false);
                using (var service = ProxyServicesAccessHelper.ConnectToUserProjectService())
                {
                    var info = FillInfo(new Web.Services.Model.ProjectInfo { RelativeProjectPath = item.ProjectRecord.GetRelativeProjectFolder(), FolderName = Path.GetFileName(item.ProjectRecord.ProjectFolder), Version = ProductVersionInfo.ProductVersion }, item);
                    UploadSharedElement(item, zipFile, info, service.GetUploadPermission, service.StartProjectUploading, service.UploadNextProjectFileChunk, service.UploadNextPprojectPreviewFileChunk,
                        service.StartAdditionalFileUploading, service.UploadNextAdditionalFileChunk, service.FinalizeSharedElementUploading, service.CancelProjectUploading);
                }
            });
            // Report swallows every exception, so the archive is deleted after failures too;
            // File.Delete does not throw when the export never created it.
            File.Delete(zipFile);
        }

        public void UploadingProjectModel3DProcedure(UploadPriteza360Item item, Boolean replace = false)
        {
            Report(() =>
            {
                using (var service = ProxyServicesAccessHelper.ConnectToUserProjectModel3DService())
                {
                    // A new Guid is made on each call, so two uploads of one model carry different
                    // ids; replace is forwarded to the service.
                    var info = FillInfo(new ProjectModel3DInfo { ModelFileName = Path.GetFileName(item.FilePath), RoomType = item.RoomType, RelativeProjectPath = Priteza360Helper.GetRelativeProjectFolder(item.FilePath), Guid = Guid.NewGuid() }, item);
                    UploadSharedElement(item, item.FilePath, info, service.GetUploadPermission, i => service.StartProjectModel3DUploadingWithReplace(i, replace), service.UploadNextProjectFileChunk, service.UploadNextPprojectPreviewFileChunk,
                        service.StartAdditionalFileUploading, service.UploadNextAdditionalFileChunk, service.FinalizeSharedElementUploading, service.CancelProjectUploading);
                }
            });
        }

        /// <summary>
        /// A group object goes up as a VeltaZa file, a sanitary object as its 3A export.
        /// </summary>
        public void UploadingVeltaZaObjectProcedure(UploadPriteza360Item item)
        {
            // The temp file is named after the item: a group object is saved as <Name>.veltaza,
            // otherwise the sanitary object as <Name>.3a.
            String file = Path.Combine(Path.GetTempPath(), item.Name + (item.GroupObject != null ? ".veltaza" : ".3a"));
            Report(() =>
            {
                if (item.GroupObject != null)
                    GroupObjectUtil.SaveToVeltaZaFile(file, item.GroupObject);
                else
                    SaveTo3A(item.SanitaryObject.Build(), file);
                using (var service = ProxyServicesAccessHelper.ConnectToUserVeltaZaObjectService())
                {
                    var info = FillInfo(new VeltaZaObjectInfo { OrderNumber = item.SanitaryObject?.OrderNumber }, item);
                    UploadSharedElement(item, file, info, service.GetUploadPermission, service.StartObjectUploading, service.UploadNextObjectFileChunk, service.UploadNextObjectPreviewFileChunk,
                        service.StartAdditionalFileUploading, service.UploadNextAdditionalFileChunk, service.FinalizeSharedElementUploading, service.CancelObjectUploading);
                }
            });
            File.Delete(file);
        }

        /// <summary>
        /// Progress of the PDF runs through the events, as for the other items; the dialog's bar
        /// is driven by them.
        /// </summary>
        public void UploadingPritezaPdfProcedure(UploadPriteza360Item item, System.Windows.Forms.ProgressBar progressBar)
        {
            Report(() =>
            {
                using (var service = ProxyServicesAccessHelper.ConnectToUserPdfService())
                {
                    var info = FillInfo(new PdfInfo { RoomType = item.RoomType, RelativeProjectPath = Priteza360Helper.GetRelativeProjectFolder(item.FilePath) }, item);
                    UploadSharedElement(item, item.FilePath, info, service.GetUploadPermission, service.StartPdfUploading, service.UploadNextPdfFileChunk, service.UploadNextPdfPreviewFileChunk,
                        service.StartAdditionalFileUploading, service.UploadNextAdditionalFileChunk, service.FinalizeSharedElementUploading, service.CancelPdfUploading);
                }
            });
        }

        /// <summary>
        /// Failures of preparing or connecting reach the error event like those of the upload.
        /// </summary>
        private void Report(Action upload)
        {
            try
            {
                upload();
            }
            catch (Exception ex)
            {
                // With no subscriber the exception is dropped without any trace.
                UploadingErrorEvent?.Invoke(ex);
            }
        }

        /// <summary>
        /// Copies the metadata every shared element carries onto an info the caller has already
        /// filled with type-specific fields, and returns the same instance so the call can wrap the
        /// object initializer. PrivacyTypeID gets the enum's numeric value; the version is always
        /// the running product's.
        /// </summary>
        private static TInfo FillInfo<TInfo>(TInfo info, UploadPriteza360Item item) where TInfo : PublishingInfo
        {
            info.Name = item.Name;
            info.Description = item.Description;
            info.Album = item.Album;
            info.Company = item.Company;
            info.Collection = item.Collection;
            info.Keywords = item.Keywords;
            info.PrivacyTypeID = (Int32)item.PrivacyType;
            info.Password = item.Password;
            info.PublishPritezaVersion = ProductVersionInfo.ProductVersion;
            info.AdditionalInfo = item.AdditionalInfo;
            info.IncludeProjectItemsInfo = item.IncludeProjectItemsInfo;
            return info;
        }

        /// <summary>
        /// The run every shared element takes, as the video's: the permission (10 allows), the file
        /// and its preview in chunks, the project's data file when asked for, then the finalize. The
        /// finished event comes only after a full, uncancelled run; a cancel closes the upload.
        /// </summary>
        private void UploadSharedElement<TInfo>(UploadPriteza360Item item, String filePath, TInfo info, Func<CustomerInformation, Int32> getPermission,
            Action<TInfo> start, Action<byte[]> fileChunk, Action<byte[]> previewChunk, Action<TInfo> startAdditional, Action<byte[]> additionalChunk,
            Func<String> finalize, Action cancel) where TInfo : PublishingInfo
        {
            try
            {
                // 10 is the only code that allows the upload; any other only produces a warning,
                // with no cancel call since nothing was started.
                Int32 permission = getPermission(Priteza360Helper.GetCustomerInfo(false));
                if (permission != 10)
                {
                    ProcessUploadErrorCode(permission);
                    return;
                }
                FileInfo fileInfo = new FileInfo(filePath);
                info.FileSize = (Int32)fileInfo.Length;
                // Truncating division: a 350,000-byte file and a 100,000-byte buffer give a
                // maximum of 3 for 4 chunks.
                SetMaxProgressBarEvent?.Invoke((Int32)(fileInfo.Length / ModuleProperties.Instance.UploadBufferSize));
                // The endAction lambdas are the only signal that a stage finished; each later
                // stage resets done first, so a cancel in any stage leaves it false.
                Boolean done = false;
                UploadItemAndMedia(filePath, info, start, fileChunk, () => done = true);
                // The preview goes up only after a finished main file, when the service has a
                // preview chunk method and the item has an image. Its start action is empty
                // because the upload is already open; UploadItemAndMedia still overwrites the
                // info's attached name and size with the temp file's.
                if (done && previewChunk != null && item.PreviewImage != null)
                {
                    done = false;
                    String preview = Path.GetTempFileName();
                    item.PreviewImage.Save(preview, ImageFormat.Png);
                    UploadItemAndMedia(preview, info, i => { }, previewChunk, () => done = true);
                    File.Delete(preview);
                }
                // The data file goes up only after earlier stages finished and when
                // IncludeProjectItemsInfo is set; a null path leaves done true, so the run still
                // finalizes.
                String dataFile = done && item.IncludeProjectItemsInfo ? GetPritezaProjectFilePath(item) : null;
                if (dataFile != null)
                {
                    done = false;
                    UploadItemAndMedia(dataFile, info, startAdditional, additionalChunk, () => done = true);
                }
                // Any cancelled stage lands here, and cancel tells the service to drop the partial
                // upload; finalize is skipped and no finished event fires.
                if (!done)
                {
                    cancel();
                    return;
                }
                // finalize is called only here, after every requested stage finished; an
                // OperationCanceledException thrown anywhere above is ignored below without
                // calling cancel.
                UploadFinishedEvent?.Invoke(finalize(), item.UploadingMode);
            }
            catch (OperationCanceledException)
            {
                // ignore
            }
            catch (Exception ex)
            {
                UploadingErrorEvent?.Invoke(ex);
            }
        }

        /// <summary>
        /// Outputs a message box with the correct messages, according to the error code returned from the upload process
        /// </summary>
        /// <param name="code"></param>
        void ProcessUploadErrorCode(int code)
        {
            // Code 40 is matched as a literal before the named codes; a code no branch matches
            // shows the generic message with its number appended, as in "Code: 55". Messages reach
            // the user only through ShowWarningMessageBoxEvent, so with no subscriber nothing is
            // shown.
            if (code == 40)
            {
                ShowWarningMessageBoxEvent?.Invoke(ControlsStrings.YOUR_DISK_SPACE_IS_FULL_ON_PRITEZA360);
            }
            else if (code == (int)UploadErrorCodes.SupportTimeHasExpired)
            {
                ShowWarningMessageBoxEvent?.Invoke(ControlsStrings.SUPPORT_TIME_HAS_EXPIRED);
            }
            else if (code == (int)UploadErrorCodes.ReachedMaxElementUploads)
            {
                ShowWarningMessageBoxEvent?.Invoke(ControlsStrings.LIMIT_MAX_SHARED_ELEMENTS); 
            }
            else if (code == (int)UploadErrorCodes.UploadVersionRestrictedItem)
            {
                ShowWarningMessageBoxEvent?.Invoke(ControlsStrings.CURRENT_VERSION_DOESNT_SUPPORT_UPLOADING_ITEMS_OF_THIS_TYPE + "\r\n" + ControlsStrings.PLEASE_UPDATE_PRITEZA_TO_THE_LATEST_VERSION_TO_USE_THIS_FEATURE);
            }
            else if (code == (int)UploadErrorCodes.UploadVersionRestricted)
            {
                ShowWarningMessageBoxEvent?.Invoke(ControlsStrings.ACCESS_TO_PRITEZA_CLOUD_SERVICES_IS_RESTRICTED);
            }
            else if (code == (int)UploadErrorCodes.RestrictedVersion)
            {
                ShowWarningMessageBoxEvent?.Invoke(ControlsStrings.ACCESS_TO_PRITEZA_CLOUD_SERVICES_IS_RESTRICTED + "\r\n" + ControlsStrings.PLEASE_UPDATE_PRITEZA_TO_THE_LATEST_VERSION_TO_USE_THIS_FEATURE);
            }
            else if (code == (int)UploadErrorCodes.UploadPermissionDeniedByAdmin)
            {
                ShowWarningMessageBoxEvent?.Invoke(ControlsStrings.PRITEZA_CLOUD_SERVICES_ARE_CURRENTLY_BLOCKED);
            }
            else
            {
                ShowWarningMessageBoxEvent?.Invoke(ControlsStrings.UNEXPECTED_ERROR + " Code: " + code);
            }
        }

        private static void SaveTo3A(Object3D object3D, String filename)
        {
            try
            {
                // The operation manager looks the command up by this signature string. Every
                // exception is swallowed, so the caller carries on as if the file had been
                // written.
                Get.OperationManager.Execute("void Irrlicht3DView::ExportObject3DToFile(Object3D, string)", object3D, filename);
            }
            catch (Exception)
            {
                //Cancel export
            }
        }

        /// <summary>
        /// UI changes 
        /// </summary>
        void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            UpdateProgressBarEvent?.Invoke(0);
        }

        /// <summary>
        /// Picks the mode from the list item's Tag: a ProjectRecord makes a project upload with no
        /// FilePath; a ProjectMediaDatabaseObject supplies its media path and name; any other Tag
        /// is read as a path through ToString, which throws on a null Tag. Paths become Panorama,
        /// Video or Picture; the preview is always the list item's image.
        /// </summary>
        public static UploadPriteza360Item CreateUploadItem(ImageListViewItem imageListViewItem)
        {
            UploadPriteza360Item uploadingModel = new UploadPriteza360Item()
            {
                Description = String.Empty,
                PreviewImage = imageListViewItem.GetImage()
            };

            if (imageListViewItem.Tag is ProjectRecord)
            {
                uploadingModel.Name = (imageListViewItem.Tag as ProjectRecord).Name;
                uploadingModel.ProjectRecord = imageListViewItem.Tag as ProjectRecord;
                uploadingModel.UploadingMode = UploadingModes.Project;
            }
            else
            {
                String path = "";
                if (imageListViewItem.Tag is ProjectMediaDatabaseObject)
                {
                    ProjectMediaDatabaseObject dbObj = imageListViewItem.Tag as ProjectMediaDatabaseObject;
                    path = (imageListViewItem.Tag as ProjectMediaDatabaseObject).MediaFilePath;

                    uploadingModel.Name = dbObj.Name;
                    uploadingModel.FilePath = path;
                }
                else
                {
                    path = imageListViewItem.Tag.ToString();

                    uploadingModel.Name = Path.GetFileNameWithoutExtension(path);
                    uploadingModel.FilePath = path;
                }

                // The path is lowercased before the extension is taken, so files differing only in
                // extension case get the same mode.
                var ext = Path.GetExtension(path.ToLowerInvariant());
                if (ext == PanoramaFile.EXTENSION)
                {
                    uploadingModel.UploadingMode = UploadingModes.Panorama;
                    using (var fileStream = File.OpenRead(path))
                    {
                        // Unlike the string overload, the name stays the database object's or
                        // file's name and the preview stays the list image; only the text metadata
                        // comes from the panorama.
                        PanoramaFile panoramaFile = PanoramaFile.FromFile(fileStream, null);
                        uploadingModel.Description = panoramaFile.Description;
                        uploadingModel.Collection = panoramaFile.Collection;
                        uploadingModel.Company = panoramaFile.Company;
                        uploadingModel.Keywords = panoramaFile.Keywords;
                    }
                }
                else if (MediaFileHelper.IsVideo(path))
                {
                    uploadingModel.UploadingMode = UploadingModes.Video;
                }
                else
                {
                    uploadingModel.UploadingMode = UploadingModes.Picture;
                }
            }

            return uploadingModel;
        }

        public static UploadPriteza360Item CreateUploadItem(ProjectRecord project)
        {
            // The project procedure names its temp archive after FilePath and exports
            // ProjectRecord.ProjectFolder.
            UploadPriteza360Item uploadingModel = new UploadPriteza360Item()
            {
                UploadingMode = UploadingModes.Project,
                Name = project.Name,
                Description = String.Empty,
                PreviewImage = project.PreviewImage,
                FilePath = project.ProjectFileName,
                ProjectRecord = project
            };

            return uploadingModel;
        }

        /// <summary>
        /// Chooses the mode from the lowercased extension, in order: panorama, .mp4/.mpeg/.avi
        /// video, .glb 3D model, .vpr project, .pdf, and anything else as a picture. The video,
        /// .glb and .pdf branches fall back to the skin's NA_big.jpg placeholder when no thumbnail
        /// exists or loading fails.
        /// </summary>
        public static UploadPriteza360Item CreateUploadItem(String fileName)
        {
            UploadPriteza360Item uploadingModel = new UploadPriteza360Item()
            {
                Name = Path.GetFileNameWithoutExtension(fileName),
                FilePath = fileName
            };

            var ext = Path.GetExtension(fileName.ToLowerInvariant());

            //check if it is a panorama, video or picture
            if (ext == PanoramaFile.EXTENSION)
            {
                uploadingModel.UploadingMode = UploadingModes.Panorama;

                if (File.Exists(fileName))
                {
                    using (var fileStream = File.OpenRead(fileName))
                    {
                        PanoramaFile panoramaFile = PanoramaFile.FromFile(fileStream, null);
                        // The preview is decoded from a clone of the file's main preview; the name
                        // is taken from the panorama only when it is non-empty.
                        uploadingModel.PreviewImage = Image.FromStream(panoramaFile.MainPreview.Clone().AsIoStream);
                        if (!String.IsNullOrEmpty(panoramaFile.Name))
                        {
                            uploadingModel.Name = panoramaFile.Name;
                        }
                        uploadingModel.Description = panoramaFile.Description;
                        uploadingModel.Collection = panoramaFile.Collection;
                        uploadingModel.Company = panoramaFile.Company;
                        uploadingModel.Keywords = panoramaFile.Keywords;
                    }
                }
            }
            else if (ext == ".mp4" || ext == ".mpeg" || ext == ".avi")
            {
                uploadingModel.UploadingMode = UploadingModes.Video;

                // A .jpg with the same base name next to the video is the preview:
                // D:\Clips\walk.mp4 gives D:\Clips\walk.jpg.
                String thumbnailFileName = Path.GetDirectoryName(fileName) + "\\" + Path.GetFileNameWithoutExtension(fileName) + ".jpg";

                try
                {
                    if (File.Exists(thumbnailFileName))
                    {
                        uploadingModel.PreviewImage = ImageUtil.DecodeVsJpeg(thumbnailFileName, true);
                    }
                    else
                    {
                        uploadingModel.PreviewImage = Get.SkinManager.GetImageById(@"\ImageListView\" + "NA_big.jpg");
                    }
                }
                catch (Exception)
                {
                    uploadingModel.PreviewImage = Get.SkinManager.GetImageById(@"\ImageListView\" + "NA_big.jpg");
                }
            }
            else if (ext == ".glb")
            {
                uploadingModel.UploadingMode = UploadingModes.ProjectModel3D;

                // A .glb is tied to the currently open document, not to the file's own folder: the
                // record is named after the document file and points at the document folder, and
                // its thumbnail becomes the preview.
                uploadingModel.ProjectRecord = new ProjectRecord(Path.GetFileName(Get.Document.FileName));
                uploadingModel.ProjectRecord.ProjectFolder = Get.Document.FolderPath;
                uploadingModel.Name = Path.GetFileNameWithoutExtension(uploadingModel.ProjectRecord.Name);
             
                try
                {
                    if (File.Exists(uploadingModel.ProjectRecord.ThumbnailFilename))
                    {
                        uploadingModel.PreviewImage = ImageUtil.DecodeVsJpeg(uploadingModel.ProjectRecord.ThumbnailFilename, true);
                    }
                    else
                    {
                        uploadingModel.PreviewImage = Get.SkinManager.GetImageById(@"\ImageListView\" + "NA_big.jpg");
                    }
                }
                catch
                {
                    uploadingModel.PreviewImage = Get.SkinManager.GetImageById(@"\ImageListView\" + "NA_big.jpg");
                }
            }
            else if (ext == ".vpr")
            {
                uploadingModel.UploadingMode = UploadingModes.Project;

                uploadingModel.ProjectRecord = new ProjectRecord(Path.GetFileNameWithoutExtension(fileName));
                uploadingModel.ProjectRecord.ProjectFolder = Path.GetDirectoryName(fileName);
                uploadingModel.Name = Path.GetFileNameWithoutExtension(fileName);
                try
                {
                    // A missing or unreadable thumbnail leaves PreviewImage null, since this
                    // branch has no placeholder.
                    if (File.Exists(uploadingModel.ProjectRecord.ThumbnailFilename))
                    {
                        uploadingModel.PreviewImage = ImageUtil.DecodeVsJpeg(uploadingModel.ProjectRecord.ThumbnailFilename, true);
                    }
                }
                catch { }
            }
            else if (ext == ".pdf")
            {
                uploadingModel.UploadingMode = UploadingModes.Pdf;

                uploadingModel.Name = Path.GetFileNameWithoutExtension(fileName);
                try
                {
                    // A PDF that does not exist yet is tied to the current document and previewed
                    // from the floor level page image, fitted into 600 by 600 on white; an
                    // existing PDF gets the placeholder.
                    if (!File.Exists(fileName))
                    {
                        var projectRecord = new ProjectRecord(Path.GetFileName(Get.Document.FileName));
                        projectRecord.ProjectFolder = Get.Document.FolderPath;
                        uploadingModel.ProjectRecord = projectRecord;
                        uploadingModel.Name = projectRecord.Name;
                        Image image = (Image)Get.OperationManager.Execute("Image Output::GetFloorLevelPageImage()");
                        image = ImageUtil.FitImageToScale(image, new System.Drawing.Size(600, 600),
                            System.Drawing.Color.White);
                        uploadingModel.PreviewImage = image;

                        // The check covers a null image from the render step; exceptions fall to
                        // the catch below, which sets the same placeholder.
                        if (uploadingModel.PreviewImage == null)
                        {
                            uploadingModel.PreviewImage = Get.SkinManager.GetImageById(@"\ImageListView\" + "NA_big.jpg");
                        }
                    }
                    else
                    {
                        uploadingModel.PreviewImage = Get.SkinManager.GetImageById(@"\ImageListView\" + "NA_big.jpg");
                    }
                }
                catch
                {
                    uploadingModel.PreviewImage = Get.SkinManager.GetImageById(@"\ImageListView\" + "NA_big.jpg");
                }
            }
            else
            {
                uploadingModel.UploadingMode = UploadingModes.Picture;
                uploadingModel.PreviewImage = ImageUtil.ReadImageFromFile(fileName, true);
            }

            return uploadingModel;
        }

        public static UploadPriteza360Item CreateUploadItem(ISanitary saniObject)
        {
            // Description is left null here, unlike the factories that set String.Empty, and a
            // failing thumbnail decode throws to the caller since nothing catches it.
            UploadPriteza360Item uploadingModel = new UploadPriteza360Item()
            {
                UploadingMode = UploadingModes.VeltaZaObject,
                Name = Path.GetFileNameWithoutExtension(saniObject.Name),
                PreviewImage = ImageUtil.DecodeVsJpeg(saniObject.ThumbnailFileName, true),
                SanitaryObject = saniObject
            };
            return uploadingModel;
        }

        public static UploadPriteza360Item CreateUploadItem(GroupObject groupObject)
        {
            // Name, preview and description all come from the group object's Details; GroupObject
            // set here makes the VeltaZa upload save a .veltaza file.
            UploadPriteza360Item uploadingModel = new UploadPriteza360Item()
            {
                UploadingMode = UploadingModes.VeltaZaObject,
                Name = Path.GetFileNameWithoutExtension(groupObject.Details.Name),
                PreviewImage = ImageUtil.ReadImageFromFile(groupObject.Details.ThumbnailFileName, true),
                Description = groupObject.Details.Description,
                GroupObject = groupObject
            };
            return uploadingModel;
        }

        #endregion
    }
}
