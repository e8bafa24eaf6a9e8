using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Priteza.Datamodel;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Document;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.ViewPoint;
using Priteza.Datamodel.Viewpoints;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;


namespace Priteza.MiroTo.Diagnostics
{
    public static class AutoProjectProcessing
    {
        private static TileCollection tileList = new TileCollection();

        public static int Delay { get; set; } = 0;

        /// <summary>
        /// Returns the list of files paths from folder.
        /// </summary>
        public static List<string> GetListOfFiles(string pathToFolder, string fileFormat)
        {
            List<string> pathsToSubdirectories = new List<string>();
            List<string> filePahts = new List<string>();
            if (!Directory.Exists(pathToFolder))
            {
                // A missing folder yields an empty list rather than an error, so callers report
                // "no projects" instead of failing.
                return filePahts;
            }
            // This path is a directory.
            string[] subdirectories = Directory.GetDirectories(pathToFolder);
            pathsToSubdirectories.AddRange(subdirectories);
            // Only files directly inside the immediate subfolders are collected; files in the
            // given folder itself and deeper subfolders are not searched.
            foreach (string path in subdirectories)
            {
                // The pattern is matched by Directory.GetFiles, so "*.vpr" also matches longer
                // extensions that begin with ".vpr".
                string[] lstFiles = Directory.GetFiles(path, fileFormat);
                filePahts.AddRange(lstFiles);
            }

            return filePahts;
        }

        /// <summary>
        /// Generates description of projects in folder:
        /// names and corresponding PR's.
        /// </summary>
        public static string GetDescriptionOfProjectNames(string projectsFolderPath)
        {
            if (!Directory.Exists(projectsFolderPath))
            {
                CreateDirectoryIfNecessary(projectsFolderPath);
            }

            List<string> listFiles = new List<string>();
            listFiles = AutoProjectProcessing.GetListOfFiles(projectsFolderPath, "*.vpr");
            if (listFiles.Count < 1)
            {
                PritezaMessageBox.Show("There are no projects to process in:\n" + projectsFolderPath);
                return string.Empty;
            }
            int index = 0;
            // Generate project -> PR number list
            StringBuilder sb = new StringBuilder();
            foreach (string pathVPR in listFiles)
            {
                // The PR index follows the order returned by GetListOfFiles, the same order
                // ProcessImagesGenerationForTiles uses for the PR number in image names, so the
                // two stay in step only while the folder contents are unchanged.
                sb.Append("PR").Append(index).Append(": ").Append(pathVPR);
                sb.AppendLine();
                index++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Creates directory if it does not exist yet.
        /// </summary>
        public static void CreateDirectoryIfNecessary(string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
        }

        /// <summary>
        /// Clears file with processing results.
        /// </summary>
        public static void ClearOutputFileWithResults(string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
            {
                return;
            }

            string pathToFile = Path.Combine(directoryPath, "output.txt");
            if (File.Exists(pathToFile))
            {
                File.Delete(pathToFile);
            }
        }

        public static void AppendLogInfoToOutput(string outputFolder, string info)
        {
            if (!Directory.Exists(outputFolder))
            {
                CreateDirectoryIfNecessary(outputFolder);
            }

            string path = Path.Combine(outputFolder, "output.txt");
            // Appends to output.txt and creates it when it is missing, so entries accumulate until
            // ClearOutputFileWithResults deletes the file.
            using (StreamWriter sw = File.AppendText(path))
            {
                sw.WriteLine(info);
            }
        }

        /// <summary>
        /// Detects tile info error.
        /// For aligning purpose.
        /// </summary>
        public static bool DetectTileInfoIssue(Tile tile)
        {
            // This method must apply the same rules as ProcessAutoInfoCheckForTiles, which logs
            // the issues this one only detects.
            Packing tilePacking = tile.Packing;

            // Both values are checked before any field is read, so a tile with missing data is
            // reported as an issue instead of throwing.
            if (tile.PriceUnit == null || tile.Packing == null)
            {
                return true;
            }

            // Box pricing needs positive pieces and square metres per box to compute quantities.
            if (tile.PriceUnit.PriceUnitID == 8) // Price Units = Box
            {
                if (tilePacking.PiecesPerBox <= 0 || tilePacking.M2PerBox <= 0)
                {
                    return true;
                }
            }
            // Piece pricing expects both packing values to be exactly zero; any nonzero value
            // counts as an issue.
            if (tile.PriceUnit.PriceUnitID == 1) // Price Units = piece
            {
                if (tilePacking.PiecesPerBox != 0 || tilePacking.M2PerBox != 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Logs tile info errors for aligning.
        /// </summary>
        public static void ProcessAutoInfoCheckForTiles(string outputFolder, Tile tile)
        {
            Packing tilePacking = tile.Packing;

            // The null check comes first because tilePacking and PriceUnit are dereferenced below.
            if (tile.PriceUnit == null || tile.Packing == null)
            {
                // Model error. Some data missing.
                AutoProjectProcessing.AppendLogInfoToOutput(outputFolder, "Price Units or packing= null: " + tile.Brand + " " + tile.Series + " " + tile.OrderNumber);
                return;
            }

            if (tile.PriceUnit.PriceUnitID == 8) // Price Units = Box
            {
                if (tilePacking.PiecesPerBox <= 0 || tilePacking.M2PerBox <= 0)
                {
                    AutoProjectProcessing.AppendLogInfoToOutput(outputFolder, "Price Units = Box: " + tile.Brand + " " + tile.Series + " " + tile.OrderNumber);
                }
            }
            if (tile.PriceUnit.PriceUnitID == 1) // Price Units = piece
            {
                if (tilePacking.PiecesPerBox != 0 || tilePacking.M2PerBox != 0)
                {
                    AutoProjectProcessing.AppendLogInfoToOutput(outputFolder, "Price Units = Piece: " + tile.Brand + " " + tile.Series + " " + tile.OrderNumber);
                }
            }
        }

        /// <summary>
        /// Returns current image quality from settings in string format.
        /// </summary>
        public static string GetImageQuality()
        {
            int quality = Get.PritezaSettings.CurrentUserSettings.ImageQuality;

            switch (quality)
            {
                case 0: return "Perfomance";
                case 1: return "Balanced";
                case 2: return "High";
            }

            // Any quality value outside 0 to 2 gives an empty string, which leaves an empty
            // segment in the image name.
            return string.Empty;
        }

        /// <summary>
        /// Generates custom PNG image name from project name and build version.
        /// </summary>
        private static string BuildImageNameForAutomation(string projectName, string buildVersion)
        {
            // Dots in the version are replaced so the name does not gain extra extension-like
            // segments; for example "High" and "1.2.3" give "_High_build_1_2_3".
            return "_" + projectName + "_build_" + buildVersion.Replace(".", "_");
        }

        /// <summary>
        /// Innitiates processing images for generation.
        /// </summary>
        public static void ProcessImagesGeneration(string projectsFolderPath, string buildVersion, Size pictureSize, string outputFolderFolderPath)
        {
            if (!Directory.Exists(projectsFolderPath))
            {
                CreateDirectoryIfNecessary(projectsFolderPath); 
            }
            if(!Directory.Exists(outputFolderFolderPath))
            {
                CreateDirectoryIfNecessary(outputFolderFolderPath); 
            }

            List<string> listFiles = new List<string>();
            listFiles = AutoProjectProcessing.GetListOfFiles(projectsFolderPath, "*.vpr");
            if (listFiles.Count < 1)
            {
                PritezaMessageBox.Show($"There are no projects to process in:\n{projectsFolderPath}");
                return;
            }

            try
            {
                foreach (string pathVPR in listFiles)
                {
                    Document projectDocument = Get.DocumentManager.LoadDocument(pathVPR);
                    // The loaded document must become current before the view and viewpoint calls,
                    // which act on the current document.
                    Get.DocumentManager.Documents.Current = projectDocument;

                    // Each Project file, re-initialize visibility settings.
#if OTHER_VERSION
                    ViewSettings.Instance.SetCurrentLevel(projectDocument.CurrentLevel);
#endif
                    Updator.FireUpdate();

                    // Get all custom perspectives for gererating.
                    ViewpointCollection vpc = ViewpointsUtil.GetCustomViewpoints();
                    foreach (Viewpoint perspective in vpc)
                    {
                        Viewpoint current = ViewpointsUtil.GetCurrentViewpoint();
                        // The viewpoint is switched on the active view before capture, so the
                        // bitmap shows that perspective.
                        Get.DocumentManager.ViewpointManager.ActivateViewpoint(current, perspective, projectDocument.CurrentRoom, false);

                        Application.OpenForms["MainPritezaForm"].BringToFront();

                        // Giving time to repaint.
                        // Just in case. Set to 0.
                        Thread.Sleep(Delay);

                        // The captured bitmap is never disposed here, so one bitmap per viewpoint
                        // stays alive until garbage collection.
                        Bitmap image = (Bitmap)OperationManager.Instance.Execute("View3D::Bitmap GenerateBitmapFromActual3DView(int width, int height)", pictureSize.Width, pictureSize.Height);
                        // Images are grouped by project file name and then by viewpoint
                        // description, which become folder names as they are.
                        string folderForImages = Path.Combine(outputFolderFolderPath, projectDocument.FileName, perspective.Description);
                        if (!Directory.Exists(folderForImages))
                        {
                            CreateDirectoryIfNecessary(folderForImages);
                        }
                        string qualityDependendFolder = AutoProjectProcessing.GetImageQuality();
                        string imageName = projectDocument.FileName + AutoProjectProcessing.BuildImageNameForAutomation(qualityDependendFolder, buildVersion) + ".png";
                        string imagePath = Path.Combine(folderForImages, imageName);
                        image.Save(imagePath, ImageFormat.Png);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("3DView::ModuleImpl::ProcessAutoImagesGeneration Unable to process PriteZa Project file. Reason: " + ex.Message, "Error!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                // A new main document replaces the last loaded project even after an error,
                // leaving the designer in a blank state.
                Get.DocumentManager.NewMainDocument();
            }
        }

        /// <summary>
        /// Selects the tile, uses its autopattern schema when one loads and otherwise a simple
        /// schema, then tiles the region keeping its own angle, starting point and joints.
        /// </summary>
        private static void ApplyTileForValidationTest(Tile currentTile, TiledRegion surface)
        {
            Get.TileSelector.CurrentTile = currentTile;
            Get.TileSelector.CurrentTilingSchema = new SimpleSchema(Get.TileSelector.CurrentTile, Get.TileSelector.GetInitialTilesOrientation(Get.TileSelector.CurrentTile));
            TilingSchema tilingShema = Get.OperationManager.Execute("TilingSchema TilingFunctionality::LoadAutopattern(Tile tile)", currentTile) as TilingSchema;
            if (tilingShema != null)
            {
                // A null result keeps the simple schema set just above as the fallback.
                Get.TileSelector.CurrentTilingSchema = tilingShema;
            }
#if OTHER_VERSION
            Command tileSurfaceWithTilesCommand = InteractionsCMD.TileSurfaceWithTiles(
                  surface,
                  TilePlaceModes.Autopattern,
                  surface.TileGridAngle,
                  surface.StartingPoint,
                  TiledRegion.StartingPointPosition.FromTopLeft,
                  Get.TileSelector.CurrentTilingSchema,
                  surface.JointSettings);

            // The command is invoked at once, so the tiling changes the loaded document in memory.
            tileSurfaceWithTilesCommand.Invoke(true);
#endif
        }

        /// <summary>
        /// Process images generation for tiles. Tile must be defined.
        /// </summary>
        public static void ProcessImagesGenerationForTiles(ProcessingParameters parameters)
        {
            // The 2D result folder always lies inside the projects folder.
            string pathResults2DDepart = parameters.ProjectsFolderPath + "\\Results_2DDepart";

            // Nothing is created or loaded without a tile, since every image name and info panel
            // depends on it.
            if (parameters.Tile == null)
            {
                return;
            }

            if (!Directory.Exists(parameters.ProjectsFolderPath))
            {
                CreateDirectoryIfNecessary(parameters.ProjectsFolderPath);
            }
            if (parameters.IsSavedToResults && !Directory.Exists(parameters.OutputFolderFolderPath))
            {
                CreateDirectoryIfNecessary(parameters.OutputFolderFolderPath);
            }
            if (parameters.IsSavedToResults2D && !Directory.Exists(pathResults2DDepart))
            {
                CreateDirectoryIfNecessary(pathResults2DDepart);
            }

            List<string> listFiles = new List<string>();
            listFiles = AutoProjectProcessing.GetListOfFiles(parameters.ProjectsFolderPath, "*.vpr");
            if (listFiles.Count < 1)
            {
                PritezaMessageBox.Show("There are no projects to process in:\n" + parameters.ProjectsFolderPath);
                return;
            }

            try
            {
                int projectIdx = 0;
                foreach (string pathVPR in listFiles)
                {
                    Document projectDocument = Get.DocumentManager.LoadDocument(pathVPR);
                    Get.DocumentManager.Documents.Current = projectDocument;

                    // Each Project file, re-initialize visibility settings.
#if OTHER_VERSION
                    ViewSettings.Instance.SetCurrentLevel(projectDocument.CurrentLevel);
#endif

                    foreach (Building building in projectDocument.LandArea.Buildings)
                    {
                        foreach (Level level in building.Levels)
                        {
                            foreach (Room room in level.Rooms)
                            {
                                foreach (Surface surface in room.AllSurfaces)
                                {
                                    // Assumes every surface's main region is a ContainerRegion;
                                    // any other type throws here and ends the whole run through
                                    // the catch below.
                                    List<TiledRegion> regions = new List<TiledRegion>(((ContainerRegion)surface.MainRegion).RegionsInHiererhy.OfType<TiledRegion>());
                                    foreach (TiledRegion region in regions)
                                    {
                                        // Regions with no area are skipped so no tiling command
                                        // runs on an empty region.
                                        if (region.Area.IsEmpty())
                                        {
                                            continue;
                                        }

                                        ApplyTileForValidationTest(parameters.Tile, region);
                                    }
                                }
                            }

                        }
                    }

                    // A single update after all regions are tiled, so the view shows the new tiles
                    // before any capture.
                    Updator.FireUpdate();


                    // Get all custom perspectives for gererating.
                    ViewpointCollection vpc = ViewpointsUtil.GetCustomViewpoints();
                    foreach (Viewpoint perspective in vpc)
                    {
                        Viewpoint current = ViewpointsUtil.GetCurrentViewpoint();

                        // Giving time to repaint.
                        // Just in case. Set to 0.
                        Thread.Sleep(Delay);

                        Get.DocumentManager.ViewpointManager.ActivateViewpoint(current, perspective, projectDocument.CurrentRoom, false);

                        Bitmap img3D = (Bitmap)OperationManager.Instance.Execute("View3D::Bitmap GenerateBitmapFromActual3DView(int width, int height)", parameters.PictureSize.Width, parameters.PictureSize.Height);

                        Image image = GetImageWithAdittionalInfo(img3D, parameters.Tile);

                        string folderForImages = Path.Combine(parameters.OutputFolderFolderPath, parameters.Tile.Brand.ShortName, projectDocument.FileName);
                        // Folders are created only for the outputs that are enabled, yet both
                        // paths are built either way.
                        if (parameters.IsSavedToResults && !Directory.Exists(folderForImages))
                        {
                            CreateDirectoryIfNecessary(folderForImages);
                        }
                        string folderFor2dImages = Path.Combine(pathResults2DDepart, parameters.Tile.Brand.ShortName, parameters.Tile.Series.FolderName);
                        if (parameters.IsSavedToResults2D && !Directory.Exists(folderFor2dImages))
                        {
                            CreateDirectoryIfNecessary(folderFor2dImages);
                        }

                        string imageName = $"{parameters.Tile.Brand.ShortName}_{parameters.Tile.Series.Name}_{parameters.Tile.OrderNumber}_PR{projectIdx}_{perspective.Description}";
                        // Characters not allowed in file names, such as those from descriptions or
                        // order numbers, are each replaced with an underscore.
                        imageName = string.Join("_", imageName.Split(System.IO.Path.GetInvalidFileNameChars()));
                        string imagePath = Path.Combine(folderForImages, imageName) + ".png";

                        string image2DName = $"{parameters.Tile.OrderNumber}_{perspective.Description}";
                        image2DName = string.Join("_", image2DName.Split(System.IO.Path.GetInvalidFileNameChars()));
                        string imagePath2D = Path.Combine(folderFor2dImages, image2DName) + ".png";


                        if (parameters.IsSavedToResults)
                        {
                            image.Save(imagePath, ImageFormat.Png);
                        }

                        if (parameters.IsSavedToResults2D)
                        {
                            image.Save(imagePath2D, ImageFormat.Png);
                        }

                        // The composed image is disposed after saving, but the source 3D bitmap is
                        // not.
                        image.Dispose();
                    }
                    // Incremented once per project, matching the PR index listed by
                    // GetDescriptionOfProjectNames.
                    projectIdx++;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("3DView::ModuleImpl::ProcessAutoImagesGeneration Unable to process PriteZa Project file. Reason: " + ex.Message, "Error!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private static Image GetImageWithAdittionalInfo(Bitmap sceneImage, Tile tile)
        {
            Image img = new Bitmap(sceneImage.Width, sceneImage.Height);

            int fontsize = 12;
            // A larger font is used when the DPI factor is at most 1.0.
            if (DpiCompensateHelper.GetDpiFactor() <= 1.0)
            {
                fontsize = 18;
            }

            // create a Font object for the text.
            using (Font tilePropB = new Font("Arial", fontsize, System.Drawing.FontStyle.Italic))
            {
                using (Font tilePropV = new Font("Arial", fontsize, System.Drawing.FontStyle.Bold))
                {
                    // get a graphics object from the image.
                    using (Graphics myg = Graphics.FromImage(img))
                    {
                        // create a string to draw
                        string fakeHeightString = "ABC123!@#";

                        // determine string height
                        float fakeStringHeight = myg.MeasureString(fakeHeightString, tilePropV).Height;

                        // extra height 
                        fakeStringHeight += 5;

                        // determine additional info width
                        float orderNumberWidth = myg.MeasureString("Order number: " + tile.OrderNumber, tilePropV).Width;

                        // The tile image is drawn inside the panel and disposed after use.
                        Image tileImage = TileImageManager.GetTileImage(tile, true);

                        bool patternExists = TileImageManager.HasPattern(tile);
                        Image patternImage = null;

                        // Default vertical space reserved for the pattern area when no preview is
                        // loaded, so the panel height still leaves room below the text.
                        float patternWidth = 368.0f;

                        float scaleFactor = 1.0f;

                        if (patternExists)
                        {
                            patternImage = GetPatternPreview(tile);
                            if (patternImage != null)
                            {
                                // Scale the pattern preview to the 400 px panel width; the
                                // variable named patternWidth then holds the scaled height, for
                                // example a 800x600 preview gives scaleFactor 0.5 and a height of
                                // 300.
                                scaleFactor = 400.0f / patternImage.Width;
                                patternWidth = patternImage.Height * scaleFactor;
                            }
                        }

                        // An order number wider than 360 px would overrun the 400 px panel, so it
                        // moves to its own line and the panel gains one extra text row.
                        bool isOrderNumberSplitted =  orderNumberWidth > 360 ? true : false;

                        // Number of text rows the panel height is sized for, one more when the
                        // order number is split over two lines.
                        int upperBoundary = isOrderNumberSplitted ? 11 : 10;

                        float rectangleWidth = 400.0f;
                        // Panel height is the text rows plus fixed padding plus the tile image and
                        // the pattern area; for example ten rows of 25 px, a 100 px tile image and
                        // the default 368 gives 250 + 80 + 100 + 368 = 798.
                        float rectangleHeight = upperBoundary * fakeStringHeight + 80.0f + tileImage.Height + patternWidth;

                        // draw bitmap
                        myg.DrawImage(sceneImage, 0, 0);

                        // draw filled rectangle
                        myg.FillRectangle(new SolidBrush(Color.FromArgb(68, 68, 68)), 0, 0, rectangleWidth, rectangleHeight);

                        // draw other tile properties
                        float stringVerticalPos = 40.0f;

                        if (isOrderNumberSplitted)
                        {
                            DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Order number: ", string.Empty);
                            stringVerticalPos += fakeStringHeight;
                            DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, string.Empty, tile.OrderNumber);
                        }
                        else
                        {
                            DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Order number: ", tile.OrderNumber);
                        }

                        stringVerticalPos += fakeStringHeight;
                        DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Brand: ", tile.Brand.Name);
                        stringVerticalPos += fakeStringHeight;
                        DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Series: ", tile.Series.Name);
                        stringVerticalPos += fakeStringHeight;
                        DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Type: ", tile.TileType.ShortName);
                        stringVerticalPos += fakeStringHeight;
                        DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Joint size: ", tile.JointSize.ToString());
                        stringVerticalPos += fakeStringHeight;
                        DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Preview:", string.Empty);
                        stringVerticalPos += fakeStringHeight;


                        // The tile preview is drawn at its own size, which is why the panel height
                        // adds tileImage.Height.
                        myg.DrawImage(tileImage, 40.0f, stringVerticalPos);

                        stringVerticalPos += tileImage.Height + fakeStringHeight / 2.0f;
                        DrawProp(myg, tilePropB, tilePropB, 40.0f, stringVerticalPos, "Surface: ", tile.MaterialTemplateType.ToString());
                        tileImage.Dispose();
                        stringVerticalPos += (float)(1.5 * fakeStringHeight);
                        DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Thickness: ", tile.Thickness.ToString());
                        stringVerticalPos += fakeStringHeight;
                        DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Thickness2: ", tile.Thickness2.ToString());

                        string patternValue = patternExists ? "Yes" : "No";
                        if (patternExists && patternImage == null)
                        {
                            // A pattern that exists but could not be loaded is reported on the
                            // image itself rather than left out.
                            patternValue = "the preview of pattern\n is broken. Check it.";
                        }

                        stringVerticalPos += (float)(1.5 * fakeStringHeight);
                        DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Pattern: ", patternValue);
                        // draw pattern preview
                        if (patternExists && patternImage != null)
                        {
                            stringVerticalPos += fakeStringHeight;
                            DrawProp(myg, tilePropB, tilePropV, 40.0f, stringVerticalPos, "Pattern preview:", string.Empty);
                            stringVerticalPos += fakeStringHeight;
                            // The pattern preview starts at x 0 and is scaled to the full panel
                            // width of 400 px.
                            myg.DrawImage(patternImage, 0, stringVerticalPos, patternImage.Width * scaleFactor, patternImage.Height * scaleFactor);
                            patternImage.Dispose();
                        }

                        // The caller owns the returned image and must dispose it.
                        return img;
                    }
                }
            }
        }

        private static void DrawProp(Graphics graphics, Font boldPrefixFont, Font verticalStringFont, float pos1, float pos2, string boldPrefix = "", string verticalString = "")
        {
            if(!string.IsNullOrEmpty(boldPrefix))
            {
                graphics.DrawString(boldPrefix, boldPrefixFont, new SolidBrush(Color.White), pos1, pos2);
            }

            if (!string.IsNullOrEmpty(verticalString))
            {
                // The value is drawn just after the prefix width; an empty prefix puts it at pos1.
                float dx = graphics.MeasureString(boldPrefix, boldPrefixFont).Width + pos1;
                graphics.DrawString(verticalString, verticalStringFont, new SolidBrush(Color.White), dx, pos2);
            }
        }

        private static Image GetPatternPreview(Tile tile)
        {
            string patternsRoot = Get.PritezaSettings.PatternsPath;
            string patternsBrandFolder = tile.Series.Brand.FolderName;
            string patternsSeriesFolder = tile.Series.FolderName;
            string patternsFolder = Path.Combine(patternsRoot, patternsBrandFolder, patternsSeriesFolder);
            // Quotes are removed from the order number so it can be used as a file name.
            string patternFileName = tile.OrderNumber.Replace("\"", "") + ".jpg";
            string patternFilePath = Path.Combine(patternsFolder, patternFileName);

            Image patternPreview = null;
            if (File.Exists(patternFilePath))
            {
                try
                {
                    // Image.FromFile keeps the file locked until the image is disposed.
                    patternPreview = Image.FromFile(patternFilePath);
                }
                catch (Exception ex)
                {
                    // A preview that cannot be loaded shows a message and returns null, so the
                    // panel reports the pattern as broken instead of stopping the run.
                    System.Windows.Forms.MessageBox.Show("3DView::ModuleImpl::ProcessAutoImagesGeneration.GetPatternPreview Unable to open pattern preview " + patternFilePath + ". Reason: " + ex.Message, "Error!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            return patternPreview;
        }
    }
}
