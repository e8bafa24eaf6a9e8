/*
 * Renders cube panoramas of the open document and packs them into panorama files. Render hands the
 * snapshot and lighting combinations to a queued render task. Render3D and
 * Render3DPanoramaFromViewpoints instead render each cube in-process through
 * GetMultithreadPanoramaFiles, stream the six face JPEGs and a preview into a PanoramaFile, and
 * save it to the target path. GetVariationsForRendering collapses snapshot/light pairs into one
 * entry per snapshot, holding its day and night lighting. The face images stay in a random temp
 * folder whose path is returned, laid out in one subfolder per viewpoint or variation;
 * GenerateKrpanoXML writes scene image URLs in the same per-viewpoint form. Rendering changes the
 * document's active snapshot, viewpoint or lighting mode, and leaves it changed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Framework.Panorama;
using Priteza.Framework.Panorama.KrpanoXMLHelpers;
using Priteza.Framework.Panorama.Rendering;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Rendering;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.MiroTo.OnlineServices;
using Priteza.Datamodel.Document;
using KrpanoCubeImages = Priteza.Framework.Panorama.KrpanoXMLHelpers.KrpanoCubeImages;

namespace Priteza.MiroTo.OnlineServices
{
    /// <summary>
    /// Keeps no state of its own besides the ImageRendered subscribers; its methods work on the
    /// application-wide document reached through Get, ProjectInfoManager and OperationManager.
    /// </summary>
    class PanoramaRenderer
    {
        /// <summary>
        /// Width and height in pixels of the square preview rendered when getPreviewImage is set.
        /// </summary>
        private const int PreviewImageSize = 300;
        private const int SmallImageSize = 50;
        private const int TileSize = 256;

        /// <summary>
        /// Raised after each single cube render in Render3D and Render3DPanoramaFromViewpoints;
        /// PathGenerated carries the fraction of work finished so far.
        /// </summary>
        public event ImageRenderedHandler ImageRendered;
        /// <summary>
        /// Queues the job instead of rendering it: the parameters go to the AddPanoramaTask
        /// operation, looked up by its signature string, so the output file is only created empty
        /// here and is filled later by that task. Pan, tilt and FOV are narrowed to float for the
        /// preview camera, and showQueue is passed on as StartRendering.
        /// </summary>
        public void Render(List<RoomSnapshotWithLights> renderShapshots,string filename,
                          RenderQuality quality, RendererType renderer, double cameraPan, double cameraTilt,
                          double cameraFov, bool showQueue = true, bool vrReady = false)
        {
            // One entry per distinct snapshot, with its day and night lighting already resolved.
            List<RoomSnapshotParameters> parameters = GetVariationsForRendering(renderShapshots);
            // Make sure directory exists
            string fileDir = Directory.GetParent(filename).FullName;
            // File.Create does not create missing folders, so the parent folder must exist before
            // the empty file is made.
            if (!Directory.Exists(fileDir))
                Directory.CreateDirectory(fileDir);
            // Create file
            File.Create(filename).Dispose();
            // Start rendering
            // Load tile infos
            var tileInfos = ProjectInfoManager.Instance.GetAllTileInfos();
            // Tile and sani infos of the whole project travel with the task, not only those of the
            // chosen snapshots.
            var saniInfos = ProjectInfoManager.Instance.GetAllSaniInfos();
            Get.OperationManager.Execute("void MentalRayExporter::AddPanoramaTask(PanoramaRenderingTaskParameters parameters)",
                new PanoramaRenderingTaskParameters
                {
                    Level = Get.CurLevel,
                    OutputFile = filename,
                    Quality = quality,
                    Variations = parameters,
                    Renderer = renderer,
                    StartRendering = showQueue,
                    PreviewCameraPan = (float)cameraPan,
                    PreviewCameraTilt = (float)cameraTilt,
                    PreviewCameraFov = (float)cameraFov,
                    TileInfos = tileInfos,
                    SaniInfos = saniInfos,
                    VrReady = vrReady
                });
        }


        /// <summary>
        /// Groups the snapshot/light pairs by snapshot and records, per snapshot, whether a day and
        /// a night light exist and which ones. Render and Render3D both build their work list from
        /// this result, in the same order as the input.
        /// </summary>
        public List<RoomSnapshotParameters> GetVariationsForRendering(List<RoomSnapshotWithLights> renderShapshots)
        {
            List<RoomSnapshot> listDifferentSnapshots = new List<RoomSnapshot>();
            List<RoomSnapshotParameters> parameters = new List<RoomSnapshotParameters>();
            // Add all existing variations (the ones that have a render snapshot:
            foreach (RoomSnapshotWithLights rsl in renderShapshots.Where(a => !listDifferentSnapshots.Contains(a.RoomSnapshot)))
            {
                // The Where filter runs lazily, item by item, so Contains sees the snapshots added
                // on earlier iterations; duplicates are dropped and first-seen order is kept.
                // Example: A-day, A-night, B-day yields A, B.
                listDifferentSnapshots.Add(rsl.RoomSnapshot);
            }

            // Get all fitting snapshot/light combinations with both day and night
            foreach (RoomSnapshot roomSnapshot in listDifferentSnapshots)
            {
                // Snapshots are matched with ==, so the grouping follows whatever equality
                // RoomSnapshot provides.
                List<RoomSnapshotWithLights> allLightsWithSnapshot = renderShapshots.Where(a => a.RoomSnapshot == roomSnapshot).ToList();
                // Since we only have 2 lighting modes ATM, make sure the combination consists of one day and one night lighting
                bool allow3dView = false;
                // allow3dView ends up in HasDay and allowPanorama in HasNight; both stay false for
                // a snapshot whose entries are of neither type.
                bool allowPanorama = false;
                LightingMode dayMode = null;
                LightingMode nightMode = null;
                if (allLightsWithSnapshot.Any(a => a.LightMode.Type == LightingModeTypes.Day))
                {
                    allow3dView = true;
                    // If one snapshot has several day entries, the first in input order wins; the
                    // night lookup below follows the same rule.
                    dayMode = renderShapshots.First(a => a.RoomSnapshot == roomSnapshot && a.LightMode.Type == LightingModeTypes.Day).LightMode;
                }
                if (allLightsWithSnapshot.Any(a => a.LightMode.Type == LightingModeTypes.Night))
                {
                    allowPanorama = true;
                    nightMode = renderShapshots.First(a => a.RoomSnapshot == roomSnapshot && a.LightMode.Type == LightingModeTypes.Night).LightMode;
                }

                // Continuing the example: A gets HasDay and HasNight with both lights set, while B
                // gets HasDay only and a null NightLight.
                parameters.Add(new RoomSnapshotParameters
                {
                    HasDay = allow3dView,
                    HasNight = allowPanorama,
                    Variation = roomSnapshot,
                    DayLight = dayMode,
                    NightLight = nightMode
                });
            }

            return parameters;

        }

        /// <summary>
        /// Renders one day cube per viewpoint from that viewpoint's camera and adds it to a new
        /// PanoramaFile under the viewpoint's unique name. It then saves the file to filePath and
        /// returns the temp folder, which still holds the JPEGs. The default guid equals
        /// Guid.Empty, which builds a PanoramaFile with the parameterless constructor; any other
        /// value is passed to the Guid constructor.
        /// </summary>
        public string Render3DPanoramaFromViewpoints(List<Viewpoint> viewpoints, string filePath, RenderQuality quality, ProgressHandler progressHandler, bool vrReady = false, Guid guid = new Guid())
        {
            // Counts finished viewpoints. It is a float so that ++i / Count divides in floating
            // point; for example, 4 viewpoints report 0.25, 0.5, 0.75 and 1.
            float i = 0; //this is formatted progress bar value
            // Make sure directory exists
            string fileDir = Directory.GetParent(filePath).FullName;
            if (!Directory.Exists(fileDir))
                Directory.CreateDirectory(fileDir);
            // Create file
            File.Create(filePath).Dispose();

            PanoramaFile panoramaFile = null;
            if (guid == Guid.Empty)
            {
                panoramaFile = new PanoramaFile();
            }
            else
            {
                panoramaFile = new PanoramaFile(guid);
            }

            // A random name under the configured temp path gives each run its own folder; nothing
            // in this method deletes it.
            string tempDirectory = Path.Combine(Get.PritezaSettings.TempPath, Path.GetRandomFileName());
            panoramaFile.RenderQuality = quality;
            panoramaFile.PritezaVersion = ProductVersionInfo.ProductVersion;
            panoramaFile.RenderType = RenderEngineTypes.ThreeD;
            // This stamp is replaced just before saving, so the stored time is the end of
            // rendering.
            panoramaFile.CreatedTime = DateTime.Now;
            panoramaFile.VrReady = vrReady;
            foreach (Viewpoint vp in viewpoints)
            {
                // The unique name is both the subfolder under the temp folder and the variation
                // key in the file, the same name GetKrpanoScene uses for scenes and image URLs.
                string viewpointName = vp.GetUniqueViewpointName();
                string viewpointTempDirectory = tempDirectory + "\\" + viewpointName;
                if (!Directory.Exists(viewpointTempDirectory))
                    Directory.CreateDirectory(viewpointTempDirectory);

                // Activate viewpoint
                Get.DocumentManager.ViewpointManager.ActivateViewpoint(vp, Get.CurRoom);
                // Activation above moves the document camera to the viewpoint, and the viewpoint's
                // tilt, pan and angle of view also aim the preview. No snapshot or light is
                // passed, so the current variation and lighting mode are rendered.
                List<string> panoramaFiles = GetMultithreadPanoramaFiles(quality, viewpointTempDirectory,
                                                                         LightingModeTypes.Day, progressHandler: progressHandler, getPreviewImage: true,
                                                                         tilt: (float)vp.Tilt, pan: (float)vp.Pan, fov: (float)vp.AngleOfView);


                // Checked for subscribers because raising an event with none would throw.
                if (ImageRendered != null)
                {
                    ImageRendered(this, new ImageRenderedClickArgs { PathGenerated = ++i / viewpoints.Count });
                }

                // The indices follow the list order GetMultithreadPanoramaFiles returns: back,
                // bottom, front, left, right, top, then preview. All seven streams stay open until
                // AddCubicVariation has returned.
                using (ReadOnlyFileSubStream backStream = new ReadOnlyFileSubStream(panoramaFiles[0]))
                {
                    using (ReadOnlyFileSubStream bottomStream = new ReadOnlyFileSubStream(panoramaFiles[1]))
                    {
                        using (ReadOnlyFileSubStream frontStream = new ReadOnlyFileSubStream(panoramaFiles[2]))
                        {
                            using (ReadOnlyFileSubStream leftStream = new ReadOnlyFileSubStream(panoramaFiles[3]))
                            {
                                using (ReadOnlyFileSubStream rightStream = new ReadOnlyFileSubStream(panoramaFiles[4]))
                                {
                                    using (ReadOnlyFileSubStream topStream = new ReadOnlyFileSubStream(panoramaFiles[5]))
                                    {
                                        using (ReadOnlyFileSubStream previewStream = new ReadOnlyFileSubStream(panoramaFiles[6]))
                                        {
                                            PanoramaImagesSet dayImagesSet =
                                                        new PanoramaImagesSet(backStream, bottomStream, frontStream,
                                                                      leftStream, rightStream, topStream);
                                            panoramaFile.AddCubicVariation(viewpointName, previewStream, dayImagesSet);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
            }
            panoramaFile.CreatedTime = DateTime.Now;
            // File.Create earlier truncated the file to zero bytes. OpenWrite does not truncate,
            // so that step keeps bytes of an older, longer file from trailing the new content.
            using (FileStream file = File.OpenWrite(filePath))
            {
                panoramaFile.Save(file as Stream);
                // Full collections before and after disposing the file reclaim the image data
                // released by the save and by Dispose.
                GC.Collect();
                panoramaFile.Dispose();
                GC.Collect();
            }
            // The caller owns the temp folder and can remove it with RemoveTempDirectory once it
            // is no longer needed.
            return tempDirectory;
        }
        /// <summary>
        /// Makes a thumbnail of the 3D view seen from viewpoint at the given size. Off the UI
        /// thread it calls itself again on the main form's thread through Invoke and returns that
        /// result. On the UI thread it renders directly. Errors are reported rather than thrown,
        /// and then null is returned.
        /// </summary>
        public Image GetViewPointPreviewImage(Size size, Viewpoint viewpoint, bool resetRenderingStyle = false)
        {
            Image image = null;
            if (Get.EditionManager.CurrentEdtion.MainForm.InvokeRequired)
            {
                var a = new GeneratePictureDelegate(GetViewPointPreviewImage);
                // Invoke blocks until the UI-thread call finishes, so the caller still gets the
                // image synchronously.
                image = (Bitmap)Get.EditionManager.CurrentEdtion.MainForm.Invoke(a, size, viewpoint, resetRenderingStyle);

                return image;
            }

            try
            {
                image = ProjectThumbnailMaker.GetThumbnail3DViewSize(size, viewpoint, true);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ElneNo::PictureGeneratorForm:GeneratePicture()",
                                     "Error generating the picture", ex, String.Empty, true);
            }
            return image;
        }
        /// <summary>
        /// Matches GetViewPointPreviewImage's signature so Invoke can marshal the call with the
        /// same three arguments.
        /// </summary>
        private delegate Image GeneratePictureDelegate(Size size, Viewpoint viewpoint, bool resetRenderingStyle = false);

        /// <summary>
        /// Deletes the folder with all its contents. A failure, such as a file still in use, is
        /// reported through ErrorManager and not rethrown, so callers continue either way.
        /// </summary>
        public void RemoveTempDirectory(string tempDirectory)
        {
            try
            {
                Directory.Delete(tempDirectory, true);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("PanoramaRenderer RemoveTempDirectory", ex);
            }
        }

        /// <summary>
        /// Writes folderPath\fileName.xml with the global data entries first, then one scene per
        /// viewpoint, each with hotspots to the other viewpoints. fileName is also stored in the
        /// fileName data entry.
        /// </summary>
        public void GenerateKrpanoXML(string folderPath, string fileName, List<Viewpoint> viewpoints, bool vrReady, RenderQuality renderQuality)
        {
            KrpanoXMLBuilder xmlFile = new KrpanoXMLBuilder();
            string filePath = folderPath + "\\" + fileName + ".xml";
            // The builder returned by GenerateXMLFile replaces the local one and is the instance
            // that receives data and scenes and is saved.
            xmlFile = xmlFile.GenerateXMLFile(filePath);

            var dataList = GetKrpanoData(vrReady, fileName, renderQuality);
            dataList.ForEach(a => xmlFile.AddData(a));

            var scenes = GetKrpanoScene(viewpoints);
            scenes.ForEach(a => xmlFile.AddScene(a));

            xmlFile.Save();
        }

        /// <summary>
        /// Builds one scene per viewpoint, holding a cube image, a preview, and hotspots that link
        /// to every other viewpoint at the angles the helper computes from the viewpoint positions.
        /// </summary>
        private List<KrpanoScene> GetKrpanoScene(List<Viewpoint> viewpoints)
        {
            List<KrpanoScene> scenes = new List<KrpanoScene>();
            BoundingBox boundingBox = PanoramaKrpanoViewpointHelper.GetBoundingBox();

            foreach (var item in viewpoints)
            {
                // Other viewpoints are picked by unique name, so a viewpoint that shares the
                // item's name gets no hotspot in its scene.
                var notItemViewpoints = viewpoints.Where(a => a.GetUniqueViewpointName() != item.GetUniqueViewpointName()).ToList();
                // Both helpers return values keyed by viewpoint; the loop below reads the atv
                // using the same key it takes from the ath keys.
                var hotspotAths = PanoramaKrpanoViewpointHelper.GetHotspotAths(item, notItemViewpoints);
                var hotspotAtvs = PanoramaKrpanoViewpointHelper.GetHotspotAtvs(item, notItemViewpoints);
                var angleBetweenViewpointAndDefaultDirection2D = PanoramaKrpanoViewpointHelper.GetAngleBetweenViewpointAndDefaultDirection2D(item);
                string viewpointName = item.GetUniqueViewpointName();

                // Invariant culture writes 12.5 as "12.5" even where the current culture uses a
                // comma. Image URLs are relative, one folder per viewpoint name, and the face
                // names match those of a day render.
                var scene = new KrpanoScene(viewpointName).SetCustomAttribute("angleBetweenDefaultDirection", angleBetweenViewpointAndDefaultDirection2D.ToString(System.Globalization.CultureInfo.InvariantCulture)).SetCustomAttribute("origin_name", item.Description)
                     .AddPreview(new KrpanoPreview().SetUrl(viewpointName + "/day_preview.jpg")).AddImage(
                        new KrpanoImage().
                            AddBack(new KrpanoCubeImages.KrpanoBack().SetUrl(viewpointName + "/back.jpg")).
                            AddDown(new KrpanoCubeImages.KrpanoDown().SetUrl(viewpointName + "/bottom.jpg")).
                            AddFront(new KrpanoCubeImages.KrpanoFront().SetUrl(viewpointName + "/front.jpg")).
                            AddLeft(new KrpanoCubeImages.KrpanoLeft().SetUrl(viewpointName + "/left.jpg")).
                            AddRight(new KrpanoCubeImages.KrpanoRight().SetUrl(viewpointName + "/right.jpg")).
                            AddUp(new KrpanoCubeImages.KrpanoUp().SetUrl(viewpointName + "/top.jpg"))
                     );



                // Ids are the viewpoint name plus a running index, for example Kitchen_0 and
                // Kitchen_1, so they stay unique within one scene.
                int counter = 0;

                foreach (var notItemViewpoint in hotspotAths.Keys)
                {
                    string id = item.GetUniqueViewpointName() + "_" + counter;
                    KrpanoHotspot hotspot = new KrpanoHotspot(id)
                        .SetAth(hotspotAths[notItemViewpoint].ToString(System.Globalization.CultureInfo.InvariantCulture))
                        .SetAtv(hotspotAtvs[notItemViewpoint].ToString(System.Globalization.CultureInfo.InvariantCulture))
                        .SetLinkedScene(notItemViewpoint.GetUniqueViewpointName());
                    scene.AddHotspot(hotspot);
                    counter++;
                }

                // Adds per-scene data: the direction to the room center, the camera location and
                // the forward vector.
                var sceneData = GetKrpanoData(item);
                sceneData.ForEach(a => scene.AddData(a));
                scenes.Add(scene);
            }
            return scenes;
        }

        /// <summary>
        /// Builds the global data entries of the tour: the model bounding box, a format version, VR
        /// readiness, file name, product version, render quality and creation time.
        /// </summary>
        private List<KrpanoData> GetKrpanoData(bool vrReady, string fileName, RenderQuality renderQuality)
        {
            List<KrpanoData> dataList = new List<KrpanoData>();
            // The bounding box comes from the helper and is written as six invariant-culture
            // attributes.
            BoundingBox boundingBox = PanoramaKrpanoViewpointHelper.GetBoundingBox();

            KrpanoData bounding_box = new KrpanoData("bounding_box");
            bounding_box.SetCustomAttribute("min_x", boundingBox.MinX.ToString(System.Globalization.CultureInfo.InvariantCulture));
            bounding_box.SetCustomAttribute("max_x", boundingBox.MaxX.ToString(System.Globalization.CultureInfo.InvariantCulture));
            bounding_box.SetCustomAttribute("min_y", boundingBox.MinY.ToString(System.Globalization.CultureInfo.InvariantCulture));
            bounding_box.SetCustomAttribute("max_y", boundingBox.MaxY.ToString(System.Globalization.CultureInfo.InvariantCulture));
            bounding_box.SetCustomAttribute("min_z", boundingBox.MinZ.ToString(System.Globalization.CultureInfo.InvariantCulture));
            bounding_box.SetCustomAttribute("max_z", boundingBox.MaxZ.ToString(System.Globalization.CultureInfo.InvariantCulture));

            KrpanoData krVersion = new KrpanoData("version");
            krVersion.SetCustomAttribute("value", "1.0");

            KrpanoData krVrReady = new KrpanoData("vr_ready");
            // bool.ToString gives "True" or "False".
            krVrReady.SetCustomAttribute("value", vrReady.ToString());

            KrpanoData krFileName = new KrpanoData("fileName");
            krFileName.SetCustomAttribute("value", fileName);

            KrpanoData krPritezaVersion = new KrpanoData("PritezaVersion");
            krPritezaVersion.SetCustomAttribute("value", ProductVersionInfo.ProductVersion);

            KrpanoData renderQualityType = new KrpanoData("renderQuality");
            renderQualityType.SetCustomAttribute("value", renderQuality.ToString());

            KrpanoData createdTime = new KrpanoData("createdTime");
            // Unlike the numeric values, the time is formatted in the current culture.
            createdTime.SetCustomAttribute("value", DateTime.Now.ToString());

            // GenerateKrpanoXML passes these to AddData in this list order.
            dataList.Add(bounding_box);
            dataList.Add(krVersion);
            dataList.Add(krVrReady);
            dataList.Add(krFileName);
            dataList.Add(krPritezaVersion);
            dataList.Add(renderQualityType);
            dataList.Add(createdTime);
   
            return dataList;
        }
        
        /// <summary>
        /// Builds the data of a single scene from its viewpoint: where the room center lies as seen
        /// from it, and where its camera stands and looks.
        /// </summary>
        private List<KrpanoData> GetKrpanoData(Viewpoint viewpoint)
        {
            List<KrpanoData> dataList = new List<KrpanoData>();
            BoundingBox boundingBox = PanoramaKrpanoViewpointHelper.GetBoundingBox();
            //==============================================================================
            // Add room center for krpano:
            var roomCenter = new KrpanoData("room_center");
            // The room center is wrapped in a throwaway Viewpoint so the same ath/atv helpers used
            // for hotspots give its direction as seen from viewpoint.
            Viewpoint rcViewpoint = new Viewpoint("room_center");
            rcViewpoint.Location = boundingBox.CenterPoint;
            var ath = PanoramaKrpanoViewpointHelper.GetHotspotAth(viewpoint, rcViewpoint);
            var atv = PanoramaKrpanoViewpointHelper.GetHotspotAtv(viewpoint, rcViewpoint);
            roomCenter.SetCustomAttribute("ath", ath.ToString(System.Globalization.CultureInfo.InvariantCulture)).
                       SetCustomAttribute("atv", atv.ToString(System.Globalization.CultureInfo.InvariantCulture));

            var camLocation = new KrpanoData("camera_location");
            camLocation.SetCustomAttribute("x", viewpoint.Location.X.ToString(System.Globalization.CultureInfo.InvariantCulture));
            camLocation.SetCustomAttribute("y", viewpoint.Location.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            camLocation.SetCustomAttribute("z", viewpoint.Location.Z.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Vector3D up = default(Vector3D), forward = default(Vector3D);
            // Only the forward vector is written; the up vector is discarded.
            Camera.CalculateUpForward(viewpoint.Tilt, viewpoint.Pan, out up, out forward);
            var camForward = new KrpanoData("forward_vector");
            camForward.SetCustomAttribute("x", forward.X.ToString(System.Globalization.CultureInfo.InvariantCulture));
            camForward.SetCustomAttribute("y", forward.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            camForward.SetCustomAttribute("z", forward.Z.ToString(System.Globalization.CultureInfo.InvariantCulture));
           


            dataList.Add(roomCenter);
            dataList.Add(camLocation);
            dataList.Add(camForward);

            return dataList;
        }

        /// <summary>
        /// Renders one cube per distinct snapshot from the current camera, plus a night cube when
        /// the snapshot has both lights, and saves them to filename with the project's tile and
        /// sani infos. It returns the temp folder holding the JPEGs.
        /// </summary>
        public string Render3D(List<RoomSnapshotWithLights> renderShapshots, string filename,
                          RenderQuality quality, ProgressHandler progressHandler, double cameraPan, double cameraTilt,
                          double cameraFov, bool showQueue = true, bool vrReady = false)
        {
            // Progress counts single cube renders against renderShapshots.Count. For example,
            // A-day plus A-night gives one entry with both lights and reports 0.5, then 1.
            float i = 0;
            List<RoomSnapshotParameters> roomSnapshotParameters = GetVariationsForRendering(renderShapshots);
            // Make sure directory exists
            string fileDir = Directory.GetParent(filename).FullName;
            if (!Directory.Exists(fileDir))
                Directory.CreateDirectory(fileDir);
            // Create file
            File.Create(filename).Dispose();

            PanoramaFile panoramaFile = new PanoramaFile();
            string tempDirectory = Path.Combine(Get.PritezaSettings.TempPath, Path.GetRandomFileName());
            panoramaFile.RenderQuality = quality;
            panoramaFile.PritezaVersion = ProductVersionInfo.ProductVersion;
            panoramaFile.RenderType = RenderEngineTypes.ThreeD;
            panoramaFile.CreatedTime = DateTime.Now;
            panoramaFile.VrReady = vrReady;
            // Tile and sani infos of the whole project are stored once in the file, not per
            // variation.
            var tileInfos = ProjectInfoManager.Instance.GetAllTileInfos();
            var saniInfos = ProjectInfoManager.Instance.GetAllSaniInfos();
            foreach (var ti in tileInfos)
            {
                panoramaFile.AddTileInfo(ti);
            }
            foreach (var si in saniInfos)
            {
                panoramaFile.AddSaniInfo(si);
            }

            for (int c = 0; c < roomSnapshotParameters.Count; c++)
            {
                // Create temporary directory
                string tempVariationDir = Path.Combine(tempDirectory, "Variation " + c);
                // Creates folders named "Variation 0", "Variation 1" and so on under the temp
                // folder, indexed by position in roomSnapshotParameters.
                Directory.CreateDirectory(tempVariationDir);
                List<string> panoramaFiles;
                // Only a night-only snapshot renders night here. Every other case, including one
                // with neither light, renders day with DayLight; a null DayLight leaves the
                // current lighting mode active. The current document camera aims the preview, and
                // only the night-only call passes progressHandler.
                if (roomSnapshotParameters[c].HasNight && !roomSnapshotParameters[c].HasDay)
                {
                    panoramaFiles = GetMultithreadPanoramaFiles(quality, tempVariationDir, LightingModeTypes.Night, roomSnapshotParameters[c].Variation, roomSnapshotParameters[c].NightLight, true, tilt: (float)Get.Camera.Tilt, pan: (float)Get.Camera.Pan, fov: (float)Get.Camera.AngleOfView, progressHandler: progressHandler);
                }
                else
                {
                    panoramaFiles = GetMultithreadPanoramaFiles(quality, tempVariationDir, LightingModeTypes.Day, roomSnapshotParameters[c].Variation, roomSnapshotParameters[c].DayLight, true, tilt: (float)Get.Camera.Tilt, pan: (float)Get.Camera.Pan, fov: (float)Get.Camera.AngleOfView);
                }

                if (ImageRendered != null)
                {
                    ImageRendered(this, new ImageRenderedClickArgs { PathGenerated = ++i / renderShapshots.Count });
                }

                // Same index order as elsewhere: back, bottom, front, left, right, top, then
                // preview.
                using (ReadOnlyFileSubStream backStream = new ReadOnlyFileSubStream(panoramaFiles[0]))
                {
                    using (ReadOnlyFileSubStream bottomStream = new ReadOnlyFileSubStream(panoramaFiles[1]))
                    {
                        using (ReadOnlyFileSubStream frontStream = new ReadOnlyFileSubStream(panoramaFiles[2]))
                        {
                            using (ReadOnlyFileSubStream leftStream = new ReadOnlyFileSubStream(panoramaFiles[3]))
                            {
                                using (ReadOnlyFileSubStream rightStream = new ReadOnlyFileSubStream(panoramaFiles[4]))
                                {
                                    using (ReadOnlyFileSubStream topStream = new ReadOnlyFileSubStream(panoramaFiles[5]))
                                    {
                                        using (ReadOnlyFileSubStream previewStream = new ReadOnlyFileSubStream(panoramaFiles[6]))
                                        {
                                            PanoramaImagesSet dayImagesSet =
                                                        new PanoramaImagesSet(backStream, bottomStream, frontStream,
                                                                      leftStream, rightStream, topStream);
                                            // With both modes, the night cube renders into the
                                            // same folder while the day streams are still open.
                                            // Its files are named nightFront.jpg and so on, so the
                                            // open day files are not overwritten. No preview is
                                            // requested, so preview.jpg stays intact and the day
                                            // preview serves both sets.
                                            if (roomSnapshotParameters[c].HasDay && roomSnapshotParameters[c].HasNight)
                                            {
                                                panoramaFiles = GetMultithreadPanoramaFiles(quality, tempVariationDir,
                                                                                            LightingModeTypes.Night, roomSnapshotParameters[c].Variation, roomSnapshotParameters[c].NightLight);
                                                if (ImageRendered != null)
                                                {
                                                    ImageRendered(this, new ImageRenderedClickArgs { PathGenerated = ++i / renderShapshots.Count });
                                                }
                                                using (ReadOnlyFileSubStream NightbackStream = new ReadOnlyFileSubStream(panoramaFiles[0]))
                                                {
                                                    using (ReadOnlyFileSubStream Nightbottomstream = new ReadOnlyFileSubStream(panoramaFiles[1]))
                                                    {
                                                        using (ReadOnlyFileSubStream Nightfrontstream = new ReadOnlyFileSubStream(panoramaFiles[2]))
                                                        {
                                                            using (ReadOnlyFileSubStream Nightleftstream = new ReadOnlyFileSubStream(panoramaFiles[3]))
                                                            {
                                                                using (ReadOnlyFileSubStream Nightrightstream = new ReadOnlyFileSubStream(panoramaFiles[4]))
                                                                {
                                                                    using (ReadOnlyFileSubStream Nighttopstream = new ReadOnlyFileSubStream(panoramaFiles[5]))
                                                                    {
                                                                        PanoramaImagesSet nightImagesSet =
                                                                        new PanoramaImagesSet(NightbackStream, Nightbottomstream,
                                                                                              Nightfrontstream, Nightleftstream, Nightrightstream,
                                                                                              Nighttopstream);
                                                                        // The variation name is the key, and the one day
                                                                        // preview is stored with both image sets.
                                                                        panoramaFile.AddCubicVariation(roomSnapshotParameters[c].Variation.Name, previewStream, dayImagesSet, nightImagesSet);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Reached for day-only snapshots, and also for
                                                // night-only ones, where dayImagesSet actually holds
                                                // the night cube rendered above.
                                                panoramaFile.AddCubicVariation(roomSnapshotParameters[c].Variation.Name, previewStream, dayImagesSet);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Restamped after all renders, so the saved time is the end of rendering.
            panoramaFile.CreatedTime = DateTime.Now;
            using (FileStream file = File.OpenWrite(filename))
            {
                panoramaFile.Save(file as Stream);
                GC.Collect();
                panoramaFile.Dispose();
                GC.Collect();
            }
            return tempDirectory;
        }

        /// <summary>
        /// Activates the given snapshot and lighting mode, renders the six cube faces through the
        /// View3D operation, and saves them as JPEGs in tempDirectory, with a preview if asked. It
        /// returns their paths in a fixed order. The main window shows a wait cursor and its
        /// enabled controls are locked for the duration.
        /// </summary>
        private List<string> GetMultithreadPanoramaFiles(RenderQuality quality, string tempDirectory, LightingModeTypes lightType, RoomSnapshot rs = null,
          LightingMode lightMode = null, bool getPreviewImage = false, float tilt = 0, float pan = 0, float fov = 0, ProgressHandler progressHandler = null)
        {
            string previewFile = Path.Combine(tempDirectory, "preview.jpg");

            // Edge length by quality: Draft and HighestQuality give 1024, VeryHigh 2048 and Ultra
            // 4096; any other value keeps the 1024 default.
            Size size = new Size(1024, 1024);
            switch (quality)
            {
                case RenderQuality.Draft:
                    size = new Size(1024, 1024);
                    break;
                case RenderQuality.HighestQuality:
                    size = new Size(1024, 1024);
                    break;
                case RenderQuality.VeryHigh:
                    size = new Size(2048, 2048);
                    break;
                case RenderQuality.Ultra:
                    size = new Size(4096, 4096);
                    break;
            }

            // These hold day names (front.jpg and so on) for Day and night names (nightFront.jpg
            // and so on) for Night, so both sets can share one folder. Any other type returns null
            // before anything is rendered or the UI is touched.
            string nightFrontFileName, nightBackFileName, nightBottomFileName, nightLeftFileName, nightRightFileName, nightTopFileName;
            switch (lightType)
            {
                case LightingModeTypes.Night:
                    nightFrontFileName = Path.Combine(tempDirectory, "nightFront.jpg");
                    nightBackFileName = Path.Combine(tempDirectory, "nightBack.jpg");
                    nightBottomFileName = Path.Combine(tempDirectory, "nightBottom.jpg");
                    nightLeftFileName = Path.Combine(tempDirectory, "nightLeft.jpg");
                    nightRightFileName = Path.Combine(tempDirectory, "nightRight.jpg");
                    nightTopFileName = Path.Combine(tempDirectory, "nightTop.jpg");
                    break;
                case LightingModeTypes.Day:
                    nightFrontFileName = Path.Combine(tempDirectory, "front.jpg");
                    nightBackFileName = Path.Combine(tempDirectory, "back.jpg");
                    nightBottomFileName = Path.Combine(tempDirectory, "bottom.jpg");
                    nightLeftFileName = Path.Combine(tempDirectory, "left.jpg");
                    nightRightFileName = Path.Combine(tempDirectory, "right.jpg");
                    nightTopFileName = Path.Combine(tempDirectory, "top.jpg");
                    break;
                default:
                    return null;
            }
           

            // Activate Variation
            if (rs != null)
            {
                // The snapshot is applied only when its name differs from the active variation's
                // name, so the variation already shown is not applied again; variations are
                // compared by name alone.
                if (rs.Name != Get.Document.CurrentProjectVariationInfo.Name)
                    ApertureCommands.RoomSnapshotApplier.ApplySnapshot(rs);
            }
            
            // Don't Show Unnecessary Windows during generation
            System.Windows.Forms.Form mainWindow = Get.EditionManager?.CurrentEdtion?.MainForm;
            WaitCursor waitCursor = new WaitCursor(mainWindow);
            // The main window's controls are disabled while rendering and enabled again in the
            // finally block, even if rendering throws.
            List<System.Windows.Forms.Control> disabledControls = mainWindow == null ? new List<System.Windows.Forms.Control>()
                : mainWindow.Controls.Cast<System.Windows.Forms.Control>().Where(control => control.Enabled).ToList();
            // Only controls that are enabled at this point are disabled, so the finally block
            // re-enables exactly these and leaves any control that was already disabled as it was.
            disabledControls.ForEach(control => control.Enabled = false);
            // Activate Light
            if (lightMode != null)
            {
                // The lighting mode stays set after return; a null lightMode keeps whatever mode
                // is current.
                Get.Document.CurrentLightingMode = lightMode;
            }
            object images = null;
            System.Drawing.Bitmap[] bitmaps = null;
            // Generate images
            try
            {
                // Width and height come from the quality table above, and null is passed as the
                // render quality argument.
                images = OperationManager.Instance.Execute(
                             "Bitamp[] View3D::CreateCubicPanorama(int width, int height, RenderQuality renderQuality, ProgressHandler progressHandler)",
                             size.Width, size.Height, null, progressHandler);
                // The as cast yields null for any other result type, which skips all saving below.
                bitmaps = images as Bitmap[];
                // JPEG quality is 70 for Draft and 90 otherwise, used for both the faces and the
                // preview.
                int quality1 = (quality == RenderQuality.Draft) ? 70 : 90;
                if (bitmaps != null && bitmaps.Length == 6)
                {
                    // The operation returns faces in the order left, right, bottom, top, back,
                    // front; each bitmap is written to the file name for its index.
                    ImageUtil.SaveJpeg(nightLeftFileName, bitmaps[0], quality1);
                    ImageUtil.SaveJpeg(nightRightFileName, bitmaps[1], quality1);
                    ImageUtil.SaveJpeg(nightBottomFileName, bitmaps[2], quality1);
                    ImageUtil.SaveJpeg(nightTopFileName, bitmaps[3], quality1);
                    ImageUtil.SaveJpeg(nightBackFileName, bitmaps[4], quality1);
                    ImageUtil.SaveJpeg(nightFrontFileName, bitmaps[5], quality1);
                    
                    if (getPreviewImage)
                    {
                        // The preview is 300 by 300 pixels, aimed with the given tilt, pan and
                        // fov, and disposed once saved.
                        using (Bitmap previewImage = (Bitmap)OperationManager.Instance.Execute(
                            "View3D::Bitmap CreatePanoramaPreview(int width, int height, float tilt, float pan, float fov, RenderQuality renderQuality)",
                            PreviewImageSize, PreviewImageSize, tilt, pan, fov, null))
                        {
                            ImageUtil.SaveJpeg(previewFile, previewImage, quality1);
                        }
                    }


                }
            }finally {
                // Runs even when rendering throws, so the cursor and the locked controls are
                // always restored.
                waitCursor.Dispose();
                disabledControls.ForEach(control => control.Enabled = true);
                // Release memory
                if (bitmaps != null)
                {
                    // Each bitmap is disposed and its slot cleared, then a full collection runs to
                    // free the large face images.
                    for (int i = 0; i < bitmaps.Length; i++)
                    {
                        if (bitmaps[i] != null)
                            bitmaps[i].Dispose();
                        bitmaps[i] = null;
                    }
                    GC.Collect(GC.MaxGeneration);
                }

            }

            // The list is built from the names alone, so it is returned whether or not the six
            // images were saved. Its order (back, bottom, front, left, right, top, then preview
            // when requested) is what callers index 0 to 6 by.
            if (getPreviewImage)
                return new List<string> { nightBackFileName, nightBottomFileName, nightFrontFileName, nightLeftFileName,
                                          nightRightFileName, nightTopFileName, previewFile };
            else
                return new List<string> { nightBackFileName, nightBottomFileName, nightFrontFileName, nightLeftFileName,
                                          nightRightFileName, nightTopFileName };
        }

    }
}
