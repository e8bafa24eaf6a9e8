/*
 * Builds draft output symbols and the images behind them from a symbol library on disk. The
 * Construct overloads chain down to one that creates a SimpleOutputSymbol, derives a default size
 * from the symbol's metafile when no size is given, and picks its colour from user settings by
 * whether the path names the electrical group. Symbol images come through GetSimpleSymbolImage,
 * which shares a static cache with SymbolImages and falls back to project folders and then to a
 * placeholder image. Label methods render a label's text to an EMF symbol file or to a preview
 * bitmap. A table built on first use maps room object type ids to library paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Sanitary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Graphics.HatchStructure;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Framework.Diagnostics;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.DraftElements
{
    /// <summary>
    /// Provides static methods used to construct instances of OutputSymbol class.
    /// </summary>
    public static class OutputSymbolConstructor
    {
        #region private static fields

        /// <summary>
        /// Longest side, in pixels, of a label preview bitmap. CreateLabelPreview scales both sides
        /// by one factor so that the larger side ends at this value.
        /// </summary>
        private const float MAXIMUM_SIZE_OF_SYMBOL_IMAGE = 128f;
        private const string QM_DOT = ".";
        private const string LABEL_FILE_EXTENSION = "xml";
        private const string ENHANCED_METAFILE_EXTENSION = "emf";
        private const string JPG = "jpg";
        private const string LABELS_FOLDER = "Labels";
        private const string WATER_FOLDER = "Water Symbols";
        private const string GENERAL_FOLDER = "General";
        private const string LETTERS_NUMBERS = "Letters and numbers";
        private const string EELECTRICAL_GROUP = "Electrical Symbols";
        private const string PLUMBING_SYMBOLS_FOLDER = "Plumbing Symbols";
        private const string DATA_FOLDER = "Data";
        private const string OUTPUT_FOLDER = "Output";
        private const string SYMBOLS_FOLDER = "Symbols";

        /// <summary>
        /// Cache of loaded metafiles keyed by the symbol path without extension. Only
        /// GetSimpleSymbolImage adds to it, and only for non-label symbols; SymbolImages hands out
        /// this same table.
        /// </summary>
        private static readonly Hashtable symbolImages = new Hashtable();

        /// <summary>
        /// Created on the first miss by GetNothingFoundImage and reused for every later miss.
        /// </summary>
        private static Image nothingFoundImage;

        /// <summary>
        /// Stays null until the first call to GetCorrespondingSymbolFromLibrary builds it, and is
        /// not rebuilt after that.
        /// </summary>
        private static Dictionary<uint, string> roomObjectSymbolPaths = null;

        #endregion
        #region public static methods

        /// <summary>
        /// Construct new object of SimpleOutputSymbol class by specified associated mode
        /// and associated object filepath without extension. Default constructor location will be set.
        /// So size will be default too.
        /// </summary>
        /// <param name="associatedMode">Object of AssociateMode which represents
        /// associated mode of output symbol.
        /// </param>
        /// <param name="filepath">Path without extension.</param>
        /// <returns>SimpleOutputSymbol object.</returns>
        public static SimpleOutputSymbol Construct(
            AssociatedMode associatedMode, 
            string filepath)
        {
            // Accepts a preview path such as "General\Arrow.jpg" by cutting its last four
            // characters, giving "General\Arrow". The test is case-sensitive, so a path ending in
            // ".JPG" is passed on unchanged.
            if (filepath.EndsWith(".jpg"))
                filepath = filepath.Remove(filepath.Length - 4);
            // Point2D.NaN is stored as the location. The next overload passes an empty size, which
            // makes the main overload look up the default size.
            return Construct(associatedMode, filepath, Point2D.NaN);
        }

        /// <summary>
        /// Construct new object of SimpleOutputSymbol class by specified associated mode
        /// associated object filepath without extension and place. Default constructor size will be set.
        /// </summary>
        /// <param name="associatedMode">Object of AssociateMode which represents
        /// associated mode of output symbol.
        /// </param>
        /// <param name="filepathWithoutExtension">Path without extension.</param>
        /// <param name="location">Location of the new symbol.</param>
        /// <returns>SimpleOutputSymbol object.</returns>
        public static SimpleOutputSymbol Construct(
            AssociatedMode associatedMode, 
            string filepathWithoutExtension, 
            Point2D location)
        {
            // SizeF.Empty (0 by 0) tells the main overload to take the size from the symbol image.
            return Construct(associatedMode, filepathWithoutExtension, location, SizeF.Empty);
        }

        /// <summary>
        /// Construct new object of SimpleOutputSymbol class by specified associated mode
        /// associated object filepath without extension, place and size. 
        /// </summary>
        /// <param name="associatedMode">Object of AssociateMode which represents
        /// associated mode of output symbol.
        /// </param>
        /// <param name="filepathWithoutExtension">Path without extension.</param>
        /// <param name="location">Location of the new symbol.</param>
        /// <param name="size">Size of the new symbol.</param>
        /// <returns>SimpleOutputSymbol object.</returns>
        public static SimpleOutputSymbol Construct(
            AssociatedMode associatedMode,
            string filepathWithoutExtension,
            Point2D location,
            SizeF size)
        {
            if (associatedMode == null)
                throw new ArgumentNullException("associatedMode");

            SimpleOutputSymbol result = new SimpleOutputSymbol(
                associatedMode, filepathWithoutExtension);

            result.Location = location;

            // IsEmpty is true only when both sides are zero, so a size such as 10 by 0 is used
            // exactly as given.
            if (size.IsEmpty)
                size = GetDefaultOutputSymbolSize(filepathWithoutExtension);
            result.Width = size.Width;
            result.Height = size.Height;

            // Any path containing "Electrical Symbols" gets the electrical colour; every other
            // path gets the general output symbol colour. Both are read from the current user
            // settings at the moment of construction.
            result.Color = (IsElectricalSymbol(filepathWithoutExtension))
                ? Get.PritezaSettings.CurrentUserSettings.ElectricalSymbolsColor
                : Get.PritezaSettings.CurrentUserSettings.OutputSymbolsColor;

            return result;
        }

        #endregion

        /// <summary>
        /// Gets symbol image size (width = width * 2; height = height * 2).
        /// </summary>
        /// <param name="filepathWithoutExtension">Full path to symbol without extension.</param>
        public static SizeF GetDefaultOutputSymbolSize(string filepathWithoutExtension)
        {
            // This may load the metafile and add it to the cache. When loading fails, the 24 by 24
            // placeholder comes back and the default size becomes 48 by 48. A 30 by 20 metafile
            // gives 60 by 40.
            var image = OutputSymbolConstructor.GetSimpleSymbolImage(filepathWithoutExtension);
            return new SizeF(2 * image.Width, 2 * image.Height);
        }

        #region Construct methods for labels

        /// <summary>
        /// Create new output symbol with text label and save as EMF file.
        /// </summary>
        /// <param name="label">Contains text, font and other data for symbol creation.</param>
        /// <param name="bounds">Container for rectangle which represents symbol location and size.</param>
        /// <param name="filepath">Path where to save new emf file.</param>
        public static void CreateOutputSymbolFromLabel(Label label, RectangleF bounds, string filepath)
        {
            // The 1 by 1 bitmap exists only to supply a Graphics whose device context the Metafile
            // constructor uses as its reference device.
            using (Bitmap tempImage = new Bitmap(1, 1))
            {
                using (Graphics tempGraphics = Graphics.FromImage(tempImage))
                {
                    var handle = tempGraphics.GetHdc();
                    using (Metafile metafile = new Metafile(filepath, handle, bounds,
                                                            MetafileFrameUnit.Pixel))
                    {
                        // The device context is needed only while the metafile is being created.
                        // It is released right after, before any other use of tempGraphics.
                        tempGraphics.ReleaseHdc(handle);
                        // Drawing through this Graphics records GDI+ commands into the metafile at
                        // filepath instead of painting pixels.
                        using (Graphics g = Graphics.FromImage(metafile))
                        {
                            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                            // The background is filled only for a non-transparent colour, so a
                            // transparent label leaves the area behind the text unpainted.
                            if (!label.FontData.BackgroundColor.Equals(Color.Transparent))
                            {
                                using (Brush backgroundBrush = new SolidBrush(label.FontData.BackgroundColor))
                                {
                                    g.FillRectangle(backgroundBrush, bounds);
                                }
                            }

                            using (Brush textColorBrush = new SolidBrush(label.FontData.Color))
                            {
                                // The text wraps inside bounds using default StringFormat
                                // settings.
                                g.DrawString(label.Text, label.FontData.CreateFont(1),
                                             textColorBrush, bounds, new StringFormat());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create preview image of the text label and save it beside the label file.
        /// </summary>
        /// <param name="label">Contains text, font and other data for symbol creation.</param>
        /// <param name="bounds">Container for rectangle which represents symbol location and size.</param>
        /// <param name="filePath">Path of the label file.</param>
        public static void CreateLabelPreview(Label label, RectangleF bounds, string filePath)
        {
            // Sides below one pixel are replaced by 20 so the scale below stays finite and the
            // bitmap has a nonzero size. Bounds of 0 by 0 become 20 by 20, giving a scale of 6.4
            // and a 128 by 128 preview.
            if (bounds.Width < 1)
                bounds.Width = 20;
            if (bounds.Height < 1)
                bounds.Height = 20;

            // For bounds of 64 by 32 the scale is 128 / 64 = 2, so the bitmap is 128 by 64.
            double scale = MAXIMUM_SIZE_OF_SYMBOL_IMAGE / Math.Max(bounds.Width, bounds.Height);
            using (Bitmap image = new Bitmap((int)(bounds.Width * scale), (int)(bounds.Height * scale)))
            {
                // The font size below is divided by this value.
                float dpiCompensation = (float)DpiCompensateHelper.CompensateDpi(1);
                // A fixed 96 DPI gives the millimetre-based font below a known pixel size,
                // independent of the screen's settings.
                image.SetResolution(96, 96);
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    // A label with a real hatch gets the hatch drawn over the whole bitmap in
                    // place of a solid background fill.
                    if (label.Hatch != Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches.Undefined &&
                        label.Hatch != Datamodel.Priteza.Datamodel.BuildingMaterials.Hatches.None)
                    {
                        PritezaGraphic2D graphic = new PritezaGraphic2D();
                        graphic.Graphics = graphics;
                        using (System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix())
                        {
                            Hatch hatch = PritezaGraphic2D.GetHatch(label, new Rectangle2D(0, 0, image.Width, image.Height), graphic, matrix);
                            hatch.UseGlobalCenter = false;
                            hatch.DrawHatchedShape();
                        }
                    }
                    else
                    {
                        // A transparent background is painted white, so the preview always has an
                        // opaque background.
                        Brush backgroundBrush = label.FontData.BackgroundColor.Equals(Color.Transparent)
                                                    ? new SolidBrush(Color.White)
                                                    : new SolidBrush(label.FontData.BackgroundColor);
                        using (backgroundBrush)
                        {
                            graphics.FillRectangle(backgroundBrush, new RectangleF(0, 0, image.Width, image.Height));
                        }
                    }

                    using (Brush textColorBrush = new SolidBrush(label.FontData.Color))
                    {
                        // The font size is the label size times the preview scale, divided by the
                        // DPI compensation, and converted from points to millimetres. The text
                        // therefore grows by the same factor as the bounds did.
                        using (Font font = new Font(label.FontData.Name, (float)(label.FontData.Size * scale / dpiCompensation * UnitConverter.POINT_TO_MILLIMETR_COEF), label.FontData.Style, GraphicsUnit.Millimeter))
                        {
                            graphics.DrawString(label.Text, font,
                                              textColorBrush, new RectangleF(0, 0, image.Width, image.Height),
                                              new StringFormat());
                        }
                    }
                    // The frame is drawn only when a frame colour is set. Width and height minus
                    // one keep the right and bottom edges inside the bitmap.
                    if (!label.FrameColor.IsEmpty)
                    {
                        using (Pen pen = new Pen(label.FrameColor))
                        {
                            graphics.DrawRectangle(pen, new Rectangle(0, 0, image.Width - 1, image.Height - 1));
                        }
                    }
                    // The preview path is made by cutting three characters, the length of "xml",
                    // from the end and appending "jpg". "Labels\Note.xml" becomes
                    // "Labels\Note.jpg". The cut is made whatever the path actually ends with.
                    image.Save(filePath.Substring(0, filePath.Length - LABEL_FILE_EXTENSION.Length) + SymbolPreviewExtension);
                }
            }
        }
        #endregion

        /// <summary>
        /// Copies a file from the library folder to the same relative place under projectFolder. It
        /// creates missing folders and overwrites an existing copy. Any failure is reported through
        /// ErrorManager and not rethrown, so the caller carries on.
        /// </summary>
        private static void SaveImageToProjectFolder(string projectFolder, string fileName)
        {
            string sourcePath = Path.Combine(Get.PritezaSettings.CurrentUserSettings.OutputSymbolsPath, fileName);
            string targetPath = Path.Combine(projectFolder, fileName);
            string targetFolder = Path.GetDirectoryName(targetPath);
            try
            {
                if (!Directory.Exists(targetFolder))
                    Directory.CreateDirectory(targetFolder);
                File.Copy(sourcePath, targetPath, overwrite: true);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("OutputSymbolConstructor::SaveImageToProjectFolder", ex);
            }
        }

        /// <summary>
        /// Gets the cache of loaded symbol images keyed by file path without extension.
        /// </summary>
        public static Hashtable SymbolImages
        {
            // Returns the live cache, not a copy, so anything added or removed through it changes
            // later lookups in GetSimpleSymbolImage.
            get { return symbolImages; }
        }

        /// <summary>
        /// Checks that selected symbol is label or not. 
        /// </summary>
        /// <param name="filepath">Fiepath of the object (can be with extension).</param>
        /// <returns>True if specified object is label, false otherwise.</returns>
        public static bool IsLabel(string filepath)
        {
            // A path is a label if it ends in ".xml" or starts with "Labels". Both tests are
            // case-sensitive. "Labels\Note" with no extension counts as a label because of its
            // folder.
            if (filepath.EndsWith(QM_DOT + LABEL_FILE_EXTENSION))
                return true;
            return filepath.StartsWith(LABELS_FOLDER);
        }

        /// <summary>
        /// Gets image for simple output symbol by specified file path without extension.
        /// </summary>
        /// <param name="filepathWithoutExtension">Path to symbol folder without extension.</param>
        public static Image GetSimpleSymbolImage(string filepathWithoutExtension)
        {
            // This starts as the library root from user settings. It is switched to the project
            // output folder only for a label already copied there.
            string path = Get.PritezaSettings.CurrentUserSettings.OutputSymbolsPath;
            // For "General\Arrow" this gives "General\Arrow.emf".
            string shortFileName = filepathWithoutExtension + QM_DOT + SymbolFileExtension;

            // A cache hit returns before any disk access. Labels are never stored, so they are
            // read from disk on every call.
            if (SymbolImages.ContainsKey(filepathWithoutExtension))
                return SymbolImages[filepathWithoutExtension] as Metafile;

            // Labels are resolved against the project's Data\Output folder. A label missing there
            // is first copied from the library, but this call still reads it from the library
            // path.
            if (IsLabel(filepathWithoutExtension))
            {
                string projectOutput = Path.Combine(Get.Document.FolderPath, DATA_FOLDER, OUTPUT_FOLDER);
                if (File.Exists(Path.Combine(projectOutput, shortFileName)))
                    path = projectOutput;
                else
                    SaveImageToProjectFolder(projectOutput, shortFileName);
            }

            try
            {
	            string fullFilePath = Path.Combine(path, shortFileName);
	            // If the file is missing from the chosen folder, the project's Data\Output\Symbols
	            // folder is tried. If it is missing there too, the Metafile constructor throws and
	            // the placeholder is returned.
	            if (!File.Exists(fullFilePath))
	                fullFilePath = Path.Combine(Get.Document.FolderPath, DATA_FOLDER, OUTPUT_FOLDER, SYMBOLS_FOLDER, shortFileName);
            	Metafile metafile = new Metafile(fullFilePath);
                // The second ContainsKey check keeps Hashtable.Add from throwing on a key that is
                // already present.
                if (!IsLabel(filepathWithoutExtension) && !SymbolImages.ContainsKey(filepathWithoutExtension))
                   SymbolImages.Add(filepathWithoutExtension, metafile);
                return metafile;
            }
            catch (Exception ex)
            {
                // The error is only reported. The caller gets the placeholder image, so this
                // method does not return null through this path.
                ErrorManager.Report("OutputSymbolConstructor::GetImage", ex);
            }
            return GetNothingFoundImage();
        }

        /// <summary>
        /// Gets or sets location of the imported picture.
        /// </summary>
        public static string PictureOutputSymbolPath { get; set; }

        /// <summary>
        /// Creates new instance of the PictureOutputSymbol class. Image 
        /// is loaded from the specified PictureOutputSymbolPath.
        /// If path doesn't exists than null is returned.
        /// </summary>
        /// <returns></returns>
        public static PictureOutputSymbol CreatePictureOutputSymbol()
        {
            // The path is relative to the document folder. The relative form is what gets stored
            // in the new symbol.
            string path = PictureOutputSymbolPath;
            if (!File.Exists(Path.Combine(Get.Document.FolderPath, path)))
                return null;
            Bitmap image;
            try
            {
                // A file that exists but cannot be read as a bitmap ends up as null, the same
                // result as a missing file.
                image = new Bitmap(Path.Combine(Get.Document.FolderPath, path));
            }
            catch (Exception)
            {
                image = null;
            }
            if (image == null)
                return null;

            // The shape rectangle starts at the origin and has the image's pixel width and height.
            return new PictureOutputSymbol(new AssociatedMode(),
                                           image, path,
                                           new Rectangle2D(0, 0,
                                                           image.Width, image.Height),
                                           1);
        }

        /// <summary>
        /// Loads the image from the document folder. On any exception it returns the skin's
        /// placeholder at its own size, not the 24 by 24 copy used for simple symbols.
        /// </summary>
        public static Image GetPictureSymbolImage(string filepath)
        {
            try
            {
                return ImageUtil.ReadImageFromFile(Path.Combine(Get.Document.FolderPath, filepath), true);
            }
            catch (Exception)
            {

                return Get.SkinManager.GetImageById("NothingFound.png");
            }
        }

        /// <summary>
        /// Gets image that 'says' that output symbol image doesn't found.
        /// </summary>
        private static Image GetNothingFoundImage()
        {
            // The scaled copy is built once, and every later caller gets the same Image instance.
            if (nothingFoundImage == null)
                nothingFoundImage = new Bitmap(Get.SkinManager.GetImageById("NothingFound.png"), 24, 24);
            return nothingFoundImage;
        }

        /// <summary>
        /// Checks that symbol has folder for user defined symbols.
        /// </summary>
        public static bool IsUserSymbol(string rootFolder)
        {
            // A null or empty root is never treated as a user folder.
            if (string.IsNullOrEmpty(rootFolder))
                return false;
            // Comparing upper-invariant forms makes the test case-insensitive, so "general"
            // matches the built-in "General". Any name other than the four built-ins counts as a
            // user folder.
            rootFolder = rootFolder.ToUpperInvariant();
            if (rootFolder == LABELS_FOLDER.ToUpperInvariant())
                return false;
            if (rootFolder == WATER_FOLDER.ToUpperInvariant())
                return false;
            if (rootFolder == GENERAL_FOLDER.ToUpperInvariant())
                return false;
            if (rootFolder == LETTERS_NUMBERS.ToUpperInvariant())
                return false;
            return true;
        }

        /// <summary>
        /// Checks that symbol is electrical symbol.
        /// </summary>
        public static bool IsElectricalSymbol(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            // This is a case-sensitive substring test, so a path with "electrical symbols" in
            // lower case returns false.
            return path.Contains(EELECTRICAL_GROUP);
        }

        #region Properties

        /// <summary>
        /// The extension of simple output symbols.
        /// </summary>
        public static string SymbolFileExtension
        {
            get { return ENHANCED_METAFILE_EXTENSION; }
        }

        /// <summary>
        /// The extension of simple output symbols previews.
        /// </summary>
        public static string SymbolPreviewExtension
        {
            get { return JPG; }
        }

        /// <summary>
        /// Tries to get Path to corresponding output symbol from a library if it exists. 
        /// If it does not exist, method will return null.
        /// </summary>
        public static string GetCorrespondingSymbolFromLibrary(uint objectTypeId)
        {
            // The first call builds the table; later calls reuse it.
            LoadRoomObjectPathsIfNecessary();
            // Returns null both for ids missing from the table and for ids stored with a null
            // path, such as electrical types with no case in GetFileNameWithoutExtension.
            if (roomObjectSymbolPaths.ContainsKey(objectTypeId))
                return roomObjectSymbolPaths[objectTypeId];
            return null;
        }

        private static void LoadRoomObjectPathsIfNecessary()
        {
            if (roomObjectSymbolPaths != null)
                return;
            // The table is computed only once, so later changes to the sanitary categories are not
            // reflected in it.
            roomObjectSymbolPaths = GetRoomObjectSymbolsTable();
        }

        /// <summary>
        /// Gets room objects Ids and a path to corresponding output symbol from a library.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<uint, string> GetRoomObjectSymbolsTable()
        {
            Dictionary<uint, string> res = new Dictionary<uint, string>();

            //ceiling diffusor
            res.Add(304002, EELECTRICAL_GROUP + "\\" + "Ceiling diffuser");

            //electrical
            foreach (var subCategory in SanitaryObjectTypeManager.Instance.GetCategory(SanitaryCategoryTypes.Electrical).SubCategories)
            {
                // Every object type of every electrical subcategory gets an entry. Ids with no
                // case in GetFileNameWithoutExtension get a null value. Dictionary.Add throws
                // ArgumentException if an id appears twice, for example if 304002 were also listed
                // under electrical.
                foreach (var objectType in subCategory.ObjectTypes)
                {
                    res.Add(objectType.ObjectTypeID, GetFileNameWithoutExtension(objectType.ObjectTypeID));
                }
            }

            //plumbings
            foreach (var objectId in GetPlumbingSymbolIds())
            {
                // These entries come from the fixed id range in GetPlumbingSymbolIds.
                res.Add(objectId, GetFileNameWithoutExtension(objectId));
            }

            return res;
        }

        public static List<uint> GetPlumbingSymbolIds()
        {
            List<uint> res = new List<uint>();
            // The inclusive bounds give six ids, 105002 through 105007, the same ids as the last
            // six cases in GetFileNameWithoutExtension.
            for (uint i = 105002; i <= 105007; i++)
            {
                res.Add(i);
            }
            return res;
        }

        private static string GetFileNameWithoutExtension(uint id)
        {
            // These are sequential ifs, not else-ifs. Because all the constants differ, at most
            // one case matches, so the result is that case's path or null.
            string res = null;

            //ceiling diffusor
            if (id == 304002)
                res = EELECTRICAL_GROUP + "\\" + "Ceiling diffuser";

            //electrical
            if (id == 701001)
                res = EELECTRICAL_GROUP + "\\" + "Socket-outlet schuko";
            if (id == 701002)
                res = EELECTRICAL_GROUP + "\\" + "Socket-outlet 2";
            if (id == 701003)
                res = EELECTRICAL_GROUP + "\\" + "Socket-outlet 3";
            if (id == 701004)
                res = EELECTRICAL_GROUP + "\\" + "Switch 1 pole";
            if (id == 701005)
                res = EELECTRICAL_GROUP + "\\" + "Switch 2 poles";
            if (id == 701006)
                res = EELECTRICAL_GROUP + "\\" + "Switch multiple poles";
            if (id == 701007)
                res = EELECTRICAL_GROUP + "\\" + "Socket-outlet switched";
            if (id == 701008)
                res = EELECTRICAL_GROUP + "\\" + "Socket data";
            if (id == 701010)
                res = EELECTRICAL_GROUP + "\\" + "Switch 3 poles";
            if (id == 701011)
                res = EELECTRICAL_GROUP + "\\" + "Switch 4 poles";
            if (id == 701012)
                res = EELECTRICAL_GROUP + "\\" + "Switch serial 1 pole";
            if (id == 701013)
                res = EELECTRICAL_GROUP + "\\" + "Switch toggle 1 pole";
            if (id == 701014)
                res = EELECTRICAL_GROUP + "\\" + "Switch cross unipolar";
            if (id == 701015)
                res = EELECTRICAL_GROUP + "\\" + "Switch serial toggle 1 pole";
            if (id == 701016)
                res = EELECTRICAL_GROUP + "\\" + "Switch toggle 2 pole";
            if (id == 701017)
                res = EELECTRICAL_GROUP + "\\" + "Switch double toggle 1 pole";
            if (id == 701018)
                res = EELECTRICAL_GROUP + "\\" + "Switch pull";
            if (id == 701019)
                res = EELECTRICAL_GROUP + "\\" + "Switch Dimmer";
            if (id == 701020)
                res = EELECTRICAL_GROUP + "\\" + "Switch pulse";
            if (id == 701021)
                res = EELECTRICAL_GROUP + "\\" + "Switch UpDown";
            if (id == 701022)
                res = EELECTRICAL_GROUP + "\\" + "Switch 5 poles";
            if (id == 701023)
                res = EELECTRICAL_GROUP + "\\" + "Switch 6 poles";
            if (id == 701024)
                res = EELECTRICAL_GROUP + "\\" + "Push button";
            if (id == 701025)
                res = EELECTRICAL_GROUP + "\\" + "Sensor";
            if (id == 701026)
                res = EELECTRICAL_GROUP + "\\" + "Waterproof twilight";
            if (id == 701027)
                res = EELECTRICAL_GROUP + "\\" + "Clock";
            if (id == 701028)
                res = EELECTRICAL_GROUP + "\\" + "Movement";
            if (id == 701029)
                res = EELECTRICAL_GROUP + "\\" + "Powersocket 3";
            if (id == 701030)
                res = EELECTRICAL_GROUP + "\\" + "Powersocket 4";
            if (id == 701031)
                res = EELECTRICAL_GROUP + "\\" + "Socket-outlet schuko RAD";
            if (id == 701032)
                res = EELECTRICAL_GROUP + "\\" + "Powersocket 2";
            if (id == 701033)
                res = EELECTRICAL_GROUP + "\\" + "Mechanical ventilation switch";
            if (id == 704001)
                res = EELECTRICAL_GROUP + "\\" + "Ground connection";
            if (id == 704002)
                res = EELECTRICAL_GROUP + "\\" + "Ceiling light connection";
            if (id == 704003)
                res = EELECTRICAL_GROUP + "\\" + "Mechanical ventilation connection";
            if (id == 704004)
                res = EELECTRICAL_GROUP + "\\" + "Wall light connection";
            if (id == 704005)
                res = EELECTRICAL_GROUP + "\\" + "Empty electricity pipe";
            if (id == 704006)
                res = EELECTRICAL_GROUP + "\\" + "Connection point Wired";
            if (id == 704007)
                res = EELECTRICAL_GROUP + "\\" + "Central conduit box";
            if (id == 704008)
                res = EELECTRICAL_GROUP + "\\" + "Attachment point";

            //plumbings
            if (id == 105002)
                res = LETTERS_NUMBERS + "\\" + "K";
            if (id == 105003)
                res = LETTERS_NUMBERS + "\\" + "W";
            if (id == 105004)
                res = LETTERS_NUMBERS + "\\" + "A";
            if (id == 105005)
                res = LETTERS_NUMBERS + "\\" + "M";
            if (id == 105006)
                res = PLUMBING_SYMBOLS_FOLDER + "\\" + "Water out WC";
            if (id == 105007)
                res = PLUMBING_SYMBOLS_FOLDER + "\\" + "Water in WC";


            if (res == null)
                return null;

            return res;
        }

        #endregion
    }
}
