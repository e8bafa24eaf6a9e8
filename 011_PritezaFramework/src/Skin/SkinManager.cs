/*
 * Loads and caches the visual resources of the active skin: a private font, cursors, icons, raster
 * images, SVG-rendered bitmaps, the logo and the color scheme. Lookups consult an in-memory cache
 * and loose files under the Skin folders before the skin storage package that InitSkin opens, and
 * they report failures through ErrorManager. InitSkin must run before any storage-backed lookup so
 * that skinStorage exists. SetTheme raises a private changing event whose handler re-runs
 * InitSkin, clears all four caches, refreshes the UI and only then raises the public
 * SkinThemeChanged. A color scheme change re-renders the logo and refreshes the UI without
 * clearing caches.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using System.Drawing;

using System.Drawing.Imaging;
using System.Drawing.Text;

using Svg;
using System;

using Priteza.Framework.Descriptor;
using System.Runtime.InteropServices;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.ModuleCommunications;
using System.Linq;
using Newtonsoft.Json;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FilesStorage;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Framework.Skin
{
    public class SkinManager
    {
        Skin skin;
        /// <summary>
        /// Resource package opened by InitSkin; entries are addressed by relative names such as
        /// Icons\id, Images\id, Cursors\id, SVG\id, plus the color scheme and logo at its root.
        /// </summary>
        IFilesStorage skinStorage;
        Image logo;
        /// <summary>
        /// Null until UseCustomFont is first read; from then on the decision is fixed for the life
        /// of this instance.
        /// </summary>
        bool? useCustomFonts;

        /// <summary>
        /// Static, so the font loaded by the constructor is shared by every instance and every font
        /// lookup below.
        /// </summary>
        static readonly PrivateFontCollection privateFonts = new PrivateFontCollection();

        /// <summary>
        /// Unmanaged font buffers stay allocated for as long as privateFonts may read them.
        /// </summary>
        static readonly List<IntPtr> fontBuffers = new List<IntPtr>();

        /// <summary>
        /// pcFonts receives the number of fonts installed from the buffer; the value is not read
        /// afterwards.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [System.Runtime.InteropServices.In] ref uint pcFonts);

        /// <summary>
        /// Returns a zero handle when the file cannot be turned into a cursor, which CreateCursor
        /// checks.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr LoadCursorFromFileW(string path);

        /// <summary>
        /// Cursor cache keyed by id as passed in; GetCursorById also stores entries under the
        /// slash-normalized id.
        /// </summary>
        readonly Hashtable htCursors = new Hashtable();
        /// <summary>
        /// Image cache shared by the file-system and storage paths; entries are validated with
        /// IsImageCorrect before reuse, because a cached image may have been disposed elsewhere.
        /// </summary>
        readonly Dictionary<string, Image> htImages = new Dictionary<string, Image>();

        /// <summary>
        /// Used as a substring filter on private family names in GetFontByFamilyAndBasicSize, so it
        /// must match part of the loaded family's name.
        /// </summary>
        string baseFont = "Roboto";

        /// <summary>
        /// Initialized with an empty delegate, so it can be raised without a null check.
        /// </summary>
        public event EventHandler SkinThemeChanged = delegate { };
        /// <summary>
        /// Private, so only SetTheme can start a theme reload.
        /// </summary>
        event EventHandler SkinThemeChanging = delegate { };

        /// <summary>
        /// ключ - ID иконки, значение - словарь <размер иконки, экземпляр класса иконка>
        /// </summary>
        Dictionary<String, Dictionary<int, Icon>> htIcons = new Dictionary<string, Dictionary<int, Icon>>();

        /// <summary>
        /// ключ - ID иконки, значение - словарь <размер иконки, экземпляр класса картинка>
        /// </summary>
        Dictionary<String, Dictionary<int, Bitmap>> htSVG = new Dictionary<string, Dictionary<int, Bitmap>>();

        /// <summary>
        /// The font must be registered before any font property is read, because those properties
        /// choose between private and fallback families by whether privateFonts has any family.
        /// </summary>
        internal SkinManager()
        {
            loadCustomFonts(Properties.Resources.Roboto_Regular);
            ColorSchema.ActiveColorChanged += new EventHandler(ColorSchema_ActiveColorChanged);
            SkinThemeChanging += new EventHandler(SkinManager_SkinThemeChanging);
        }

        public FontFamily BoldFontFamily
        {
            get
            {
                return GetFontFamily(baseFont);
            }
        }

        /// <summary>
        /// Both default fonts use 8.25 points; each read creates a new Font, which the caller owns.
        /// </summary>
        public Font DefaultFont => GetFontByFamilyAndBasicSize(baseFont, 8.25f, FontStyle.Regular);

        /// <summary>
        /// The bold family's name is passed back as the substring filter, so the bold font comes
        /// from the same family list as the regular one.
        /// </summary>
        public Font DefaultBoldFont => GetFontByFamilyAndBasicSize(BoldFontFamily.Name, 8.25f, FontStyle.Bold);

        /// <summary>
        /// Unlike RegularFontFamily, this ignores the DPI and settings check in UseCustomFont and
        /// depends only on the OS version and on whether a private font is loaded.
        /// </summary>
        public FontFamily CustomFontFamily
        {
            get
            {
                return GetCustomFontFamily(baseFont);
            }
        }

        public FontFamily RegularFontFamily
        {
            get
            {
                return GetFontFamily(baseFont);
            }
        }

        public Skin Skin
        {
            get { return skin; }
            set { skin = value; }
        }

        void loadCustomFonts(byte[] fontdata)
        {
            // AddFontMemResourceEx makes the font available to GDI text rendering, while
            // AddMemoryFont registers it with GDI+ for PrivateFontCollection; both registrations
            // are made from the same copied buffer, which is kept alive afterwards.
            uint cFonts = 0;

            IntPtr fontPtr = Marshal.AllocCoTaskMem(fontdata.Length);
            Marshal.Copy(fontdata, 0, fontPtr, fontdata.Length);

            // GDI exists only on Windows; elsewhere (Mono) the font is registered with GDI+ alone.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                AddFontMemResourceEx(fontPtr, (uint)fontdata.Length, IntPtr.Zero, ref cFonts);
            privateFonts.AddMemoryFont(fontPtr, fontdata.Length);

            // The unmanaged copy is kept, because the private collection keeps reading it.
            fontBuffers.Add(fontPtr);
        }

        /// <summary>
        /// On OS versions above 6.2, the private font is used unless the display is at 100% scaling
        /// (DPI factor 1) and the system-font setting is either absent or true. Example: at a DPI
        /// factor of 1.5 the private font is used regardless of the setting. On 6.2 and below the
        /// fallback is always used.
        /// </summary>
        public bool UseCustomFont
        {
            get
            {
                if (useCustomFonts.HasValue)
                {
                    return useCustomFonts.Value;
                }
                else
                {
                    // Version(6, 2) leaves the build undefined, so any 6.2 version that carries a
                    // build number already compares greater and takes this branch.
                    if (Environment.OSVersion.Version > new Version(6, 2))
                    {
                        var useSystemFonts = Get.PritezaSettings?.UseSystemFontFor100Dpi;

                        if (DpiCompensateHelper.GetDpiFactor() == 1 && (!useSystemFonts.HasValue || useSystemFonts.Value))
                        {
                            useCustomFonts = false;
                        } else
                        {
                            useCustomFonts = true;
                        }
                    }
                    else
                    {
                        useCustomFonts = false;
                    }
                }
                return useCustomFonts.Value;
            }
        }

        /// <summary>
        /// LoadCursorFromFileW accepts only a path, so the stream is written to a uniquely named
        /// temp file, loaded, and the file is deleted in the finally block even if loading fails.
        /// The stream must be seekable, because Length and Position are used. Any failure is
        /// reported and yields null, not an exception.
        /// </summary>
        public static Cursor CreateCursor(Stream data)
        {
            Cursor res = null;
            try
            {
                // The temp folder is created on demand, so the first cursor load works on a fresh
                // install.
                if (!Directory.Exists(Get.PritezaSettings.TempPath)) Directory.CreateDirectory(Get.PritezaSettings.TempPath);
                string fileGUID = Guid.NewGuid().ToString();
                string path = Path.Combine(Get.PritezaSettings.TempPath, fileGUID + ".tmp");
                byte[] buf = new byte[data.Length];
                data.Position = 0;
                data.Read(buf, 0, buf.Length);
                File.WriteAllBytes(path, buf);
                try
                {
                    IntPtr handle = Priteza.Framework.Skin.SkinManager.LoadCursorFromFileW(path);   // Create cursor

                    if (!IntPtr.Zero.Equals(handle))   // Is cursor valid?
                    {
                        res = new Cursor(handle);
                    }
                    else throw new FileNotFoundException("Could not create cursor from file " + path);
                }
                finally
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("SkinManager", ex);
            }
            return res;
        }

        public Icon GetCancelIcon()
        {
            return GetIconById(@"Main\Cancel_b.ico");
        }

        /// <summary>
        /// Order: loose files, then the normalized-id cache, then the storage entry Cursors\id. A
        /// cursor found nowhere is reported and the shared Arrow cursor is returned without
        /// caching, so the next call searches again.
        /// </summary>
        public Cursor GetCursorById(string id)
        {
            Cursor csResult = TryLoadCursorFromFileSystem(id);
            if (csResult != null)
            {
                return csResult;
            }
            id = IOUtils.FixPathSlashes(id);
            if (htCursors.ContainsKey(id))
            {
                return htCursors[id] as Cursor;
            }
            string zipName = @"Cursors\" + id;
            Cursor result;
            if (skinStorage != null && skinStorage.Contains(zipName))
            {
                result = CreateCursor(skinStorage.GetFile(zipName));
                // Whatever CreateCursor returns, including null on failure, is cached under the
                // normalized id.
                htCursors.Add(id, result);
            }
            else
            {
                ErrorManager.Report("SkinManager::GetCursorById", "Cannot load cursor", true, true, "");
                result = System.Windows.Forms.Cursors.Arrow;
            }

            return result;
        }

        /// <summary>
        /// Uses the first private family whose name contains fontFamilyName; if none matches, LINQ
        /// First throws InvalidOperationException. With no private fonts or with custom fonts
        /// disabled, the fallback sans-serif family is used and the name is not consulted.
        /// </summary>
        private Font GetFontByFamilyAndBasicSize(string fontFamilyName, float baseFontSize = 8.25f, FontStyle fontStyle = FontStyle.Regular)
        {
            if (privateFonts.Families.Length > 0 && UseCustomFont)
            {
                return new Font(privateFonts.Families.First(x => x.Name.Contains(fontFamilyName)), baseFontSize, fontStyle);
            }
            else
            {
                return new Font(new FontFamily("Microsoft Sans Serif"), baseFontSize, fontStyle);
            }
        }

        /// <summary>
        /// When custom fonts are off, the result is always the regular fallback face at the
        /// requested size, whatever style was asked for.
        /// </summary>
        public Font GetDefaultFont(float size = 8.25f, FontStyle fontStyle = FontStyle.Regular)
        {
            if (UseCustomFont)
            {
                return GetFontByFamilyAndBasicSize(baseFont, size, fontStyle);
            } else
            {
                return GetFontByFamilyAndBasicSize("Microsoft Sans Serif", size, FontStyle.Regular);
            }
        }

        /// <summary>
        /// Returns the first private family whenever custom fonts are enabled; otherwise it returns
        /// the fallback family.
        /// </summary>
        public FontFamily GetFontFamily(string fontName)
        {
            if (privateFonts.Families.Length > 0 && UseCustomFont)
            {
                return privateFonts.Families[0];
            }
            else
            {
                return new FontFamily("Microsoft Sans Serif");
            }
        }

        public FontFamily GetCustomFontFamily(string fontName)
        {
            if (Environment.OSVersion.Version > new Version(6, 2))
            {
                if (privateFonts.Families.Length > 0)
                {
                    return privateFonts.Families[0];
                }
            }
            return new FontFamily("Microsoft Sans Serif");
        }

        /// <summary>
        /// Always loads the 32-pixel variant first, then lets the Icon(Icon, Size) constructor pick
        /// the closest image for the requested size. Any failure, including a missing icon, returns
        /// null without a report from this method.
        /// </summary>
        public Icon GetIconById(string id, Size size)
        {
            try
            {
                Icon icon32 = GetIconById(id, 32);
                if (icon32 == null)
                {
                    return null;
                }
                return new Icon(icon32, size);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Ids under Menu\ are forced to 16 pixels whatever size is asked for. The requested size
        /// is DPI-compensated before the cache lookup and the storage read, so cache keys are
        /// physical sizes. Example: a request for 32 is stored under whatever CompensateDpi returns
        /// for 32 at the current scaling.
        /// </summary>
        public Icon GetIconById(string id, int size = 32)
        {
            if (id.Contains(@"Menu\"))
            {
                size = 16;
            }
            // Loose files win over the storage package; that helper uses the id as given, before
            // slashes are normalized.
            Icon icon = TryLoadIconFromFileSystem(id, size);
            if (icon != null)
            {
                return icon;
            }
            id = IOUtils.FixPathSlashes(id);
            try
            {
                size = DpiCompensateHelper.CompensateDpi(size);
                var cachedIcon = LoadIconFromHashtable(id, size);
                if (cachedIcon != null)
                {
                    return cachedIcon;
                }
                string nameInZip = System.IO.Path.Combine("Icons", id);
                Icon result;
                if (skinStorage != null && skinStorage.Contains(nameInZip))
                {
                    // The Icon(Stream, Size) constructor picks the image in the .ico closest to
                    // the compensated size; the result is cached so later calls reuse the same
                    // instance.
                    result = new Icon(skinStorage.GetFile(nameInZip), new Size(size, size));
                    IconToHashtable(id, size, result);
                }
                else
                {
                    // A missing entry is reported but not cached, so every later call retries and
                    // reports again.
                    ErrorManager.Report("SkinManager::GetIconById", "Cannot load icon - file is absent", true, true, nameInZip);

                    result = null;
                }

                return result;
            }
            catch (Exception e)
            {
                ErrorManager.Report("SkinManager::GetIconById", "Cannot load icon", e, "", true);
                return null;
            }
        }

        /// <summary>
        /// Two-level cache: id, then pixel size. It returns null when either level is missing.
        /// </summary>
        private Icon LoadIconFromHashtable(string id, int size)
        {
            if (!htIcons.ContainsKey(id))
            {
                return null;
            }
            if (!htIcons[id].ContainsKey(size))
            {
                return null;
            }
            return htIcons[id][size];
        }

        /// <summary>
        /// Only the first icon stored for an id and size is kept; later ones are ignored.
        /// </summary>
        private void IconToHashtable(string id, int size, Icon icon)
        {
            if (!htIcons.ContainsKey(id))
            {
                htIcons.Add(id, new Dictionary<int, Icon>());
            }
            if (!htIcons[id].ContainsKey(size))
            {
                htIcons[id].Add(size, icon);
            }
        }

        /// <summary>
        /// Resolution order: loose files, then the validated cache, then the storage entry
        /// Images\id. Without a SkinPath or storage it returns null. An entry that exists but
        /// cannot be decoded is replaced by NothingFound.png; the id check stops that replacement
        /// from recursing when NothingFound.png itself is broken.
        /// </summary>
        public Image GetImageById(string id)
        {
            Image image = TryLoadImageFromFileSystem(id);
            if (image != null)
            {
                return image;
            }
            id = IOUtils.FixPathSlashes(id);

            if (htImages.ContainsKey(id))
            {
                Image image1 = htImages[id];
                if (IsImageCorrect(image1))
                {
                    return image1;
                }
                // A disposed cached image is dropped so it can be reloaded rather than handed out
                // again.
                htImages.Remove(id);
            }

            if (Framework.Instance.PritezaSettings.SkinPath == null || skinStorage == null)
            {
                return null;
            }

            string zipName = @"Images\" + id;

            Image res;

            if (skinStorage.Contains(zipName))
            {
                try
                {
                    res = Image.FromStream(skinStorage.GetFile(zipName));
                }
                catch (Exception)
                {
                    res = id == "NothingFound.png" ? null : Get.SkinManager.GetImageById("NothingFound.png");
                }

                if (res != null)
                {
                    htImages.Add(id, res);
                    return res;
                }
            }

            // Ids that are absent, or whose replacement failed, get a blank 24x24 bitmap, which is
            // cached so that later calls return that same blank without touching storage.
            var emptyImage = new Bitmap(24, 24);
            htImages.Add(id, emptyImage);
            return emptyImage;
        }

        public Image GetLogo()
        {
            return logo;
        }

        public Icon GetOkIcon()
        {
            return GetIconById(@"Main\Ok_b.ico");
        }

        /// <summary>
        /// Same two-level id/size scheme as the icon cache, holding rendered bitmaps.
        /// </summary>
        private Bitmap LoadSVGFromHashtable(string id, int size)
        {
            if (!htSVG.ContainsKey(id))
            {
                return null;
            }
            if (!htSVG[id].ContainsKey(size))
            {
                return null;
            }
            return htSVG[id][size];
        }

        /// <summary>
        /// The first bitmap stored for an id and size wins; duplicates are ignored.
        /// </summary>
        private void SVGToHashtable(string id, int size, Bitmap bitmap)
        {
            if (!htSVG.ContainsKey(id))
            {
                htSVG.Add(id, new Dictionary<int, Bitmap>());
            }
            if (!htSVG[id].ContainsKey(size))
            {
                htSVG[id].Add(size, bitmap);
            }
        }

        /// <summary>
        /// Renders an SVG to a square bitmap of the DPI-compensated size. Ids under Menu\ are
        /// forced to 16 pixels. Loose files under the current skin's SVG folder win over the
        /// storage entry SVG\id, and the storage-rendered bitmap is cached per id and size. A
        /// missing entry is reported and returns null; any exception is reported and returns null.
        /// </summary>
        public Bitmap GetSVGById(string id, int size = 32, bool skinUp = true)
        {
            if (id.Contains(@"Menu\"))
            {
                size = 16;
            }
            Bitmap icon = TryLoadSVGFromFileSystem(id, size, skinUp);
            if (icon != null)
            {
                return icon;
            }
            id = IOUtils.FixPathSlashes(id);
            try
            {
                size = DpiCompensateHelper.CompensateDpi(size);

                Bitmap bitmap = LoadSVGFromHashtable(id, size);
                if (bitmap != null)
                {
                    return bitmap;
                }
                string nameInZip = System.IO.Path.Combine("SVG", id);

                Bitmap result;
                if (skinStorage != null && skinStorage.Contains(nameInZip))
                {
                    // The Gray skin is mapped to Default here, so Gray gets the Default fill
                    // color.
                    string currentSkin = "Default";
                    try
                    {
                        currentSkin = Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL;
                        if (currentSkin == "Gray")
                        {
                            currentSkin = "Default";
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Default uses the first fill color below; every other skin URL uses the
                    // second.
                    Color defaultFillColorForSvg = Color.FromArgb(67, 67, 67);

                    if (currentSkin != "Default")
                    {
                        defaultFillColorForSvg = Color.FromArgb(139, 139, 139);
                    }
                    // skinUp is not passed on, so SVGs from storage are always recolored with the
                    // fill color.
                    result = GetBitmapFromSVGImage(SvgDocument.Open<SvgDocument>(skinStorage.GetFile(nameInZip)), size, size, color: defaultFillColorForSvg);
                    SVGToHashtable(id, size, result);
                }
                else
                {
                    ErrorManager.Report("SkinManager::GetSVGById", "Cannot load icon - file is absent", true, true, nameInZip);

                    result = null;
                }

                return result;
            }
            catch (Exception e)
            {
                ErrorManager.Report("SkinManager::GetSVGById", "Cannot load icon", e, "", true);
                return null;
            }
        }

        /// <summary>
        /// Without a viewBox, setting Width and Height would only resize the canvas. Deriving the
        /// viewBox from the document's own dimensions makes the drawing scale to width by height
        /// instead.
        /// </summary>
        private Bitmap GetBitmapFromSVGImage(SvgDocument svgDocument, int width, int height, Color color, bool skinUp = true)
        {
            if (svgDocument.ViewBox == SvgViewBox.Empty)
            {
                SizeF originalSize = svgDocument.GetDimensions();
                svgDocument.ViewBox = new SvgViewBox(0, 0, originalSize.Width, originalSize.Height);
            }

            if (skinUp) // В предыдущей версии рисовалось сразу с нужным цветом, но теперь, когда скин можно менять в любой момент, это неактуально, поэтому все рисуем по-умолчанию, только если нужно перерисовываем для скина.
            {
                // Recoloring replaces paint only where some was set: strokes with a
                // non-transparent solid color, deferred strokes that are not None, and fills with
                // a non-transparent solid color. Transparent and unpainted parts stay invisible.
                foreach (SvgVisualElement sve in svgDocument.Descendants().OfType<SvgVisualElement>())
                {
                    if (sve.Stroke is SvgColourServer && ((SvgColourServer)sve.Stroke).Colour.A != 0)
                    {
                        sve.Stroke = new SvgColourServer(color);
                    }
                    if (sve.Stroke is SvgDeferredPaintServer && !((SvgDeferredPaintServer)sve.Stroke).Color.Equals(SvgPaintServer.None))
                    {
                        sve.Stroke = new SvgColourServer(color);
                    }
                    if (sve.Fill is SvgColourServer && sve.Fill != SvgPaintServer.None && ((SvgColourServer)sve.Fill).Colour.A != 0)
                    {
                        sve.Fill = new SvgColourServer(color);
                    }
                }
            }

            svgDocument.Width = width;
            svgDocument.Height = height;

            return svgDocument.Draw();
        }

        /// <summary>
        /// Chooses the Skin object, then reopens the resource package, then loads the color scheme
        /// and renders the logo. The logo must come after the scheme because its color remap reads
        /// ColorSchema.ActiveControlColor. With a null SkinPath it returns right after choosing
        /// DefaultSkin and leaves skinStorage as it was.
        /// </summary>
        public void InitSkin(string skinFilePath = null, string colorSchemaFilePath = null)
        {
            SkinDescriptor skin = Framework.Instance.PritezaSettings.CurrentUserSettings.CurrentSkin;
            // загружаем скин как DLL
            if (Framework.Instance.PritezaSettings.SkinPath == null)
            {
                Skin = new DefaultSkin();
                return;
            }

            string pathToLoad = Framework.Instance.PritezaSettings.SkinPath;

            // The DLL is looked up as SkinPath\<URL>.dll; the Default URL never loads a DLL.
            string dllName = Path.Combine(pathToLoad, skin.URL);
            dllName += ".dll";
            if (dllName != string.Empty && skin.URL != "Default" && File.Exists(dllName))
            {
                // A skin DLL must expose Priteza.Framework.Skin.SkinImpl deriving from Skin;
                // otherwise DefaultSkin is used.
                System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFrom(dllName);

                Skin = asm.CreateInstance("Priteza.Framework.Skin.SkinImpl") as Skin;
                if (Skin == null)
                {
                    Skin = new DefaultSkin();
                }
            }
            else
            {
                Skin = new DefaultSkin();
            }

            // загружаем ресурсы для скина
            if (skinStorage != null)
            {
                // The previous package is disposed before being replaced so its file is not kept
                // open.
                skinStorage.Dispose();
                skinStorage = null;
            }

            string iconsFile;

            // An explicit package path wins. Otherwise Skin\<URL>.vskn under PritezaPath is used,
            // and Skin\Default.vskn when that file does not exist.
            if (!string.IsNullOrWhiteSpace(skinFilePath))
            {
                iconsFile = skinFilePath;
            }
            else
            {
                iconsFile = Path.Combine(Priteza.Framework.Framework.Instance.PritezaSettings.PritezaPath, "Skin\\" + skin.URL + ".vskn");
                if (!File.Exists(iconsFile))    // не найден файл для указанного скина
                {
                    iconsFile = Path.Combine(Priteza.Framework.Framework.Instance.PritezaSettings.PritezaPath, "Skin\\Default.vskn");
                }
            }

            try
            {
                skinStorage = new FilesStorage(iconsFile, true);
            }
            catch (System.Exception)
            {
                // An unreadable package falls back to an empty NullFileStorage, so after InitSkin
                // skinStorage is non-null and lookups simply find nothing.
                skinStorage = new NullFileStorage();
            }

            TryToLoadColorSchemaFromSkin(null);
            SearchLogoInSkin();
        }

        /// <summary>
        /// With ignoreCurrentSkin the current skin is reloaded even if unchanged. Otherwise a
        /// request for the already-active URL does nothing, and a new URL replaces the user's skin
        /// descriptor (version 0.1) before triggering the reload.
        /// </summary>
        public void SetTheme(string theme, bool ignoreCurrentSkin = false)
        {
            if (ignoreCurrentSkin)
            {
                SkinThemeChanging(null, null);
                return;
            }

            if (Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL == theme)
            {
                return;
            }
            Get.PritezaSettings.CurrentUserSettings.CurrentSkin = new SkinDescriptor(new Version("0.1"), theme);
            SkinThemeChanging(null, null);
        }

        /// <summary>
        /// Re-applies the active Skin to the edition's controls, repaints the main form, then
        /// invalidates and updates the current level, in that order. It goes through
        /// Get.SkinManager, not a specific instance.
        /// </summary>
        static void RefreshEverything()
        {
            Get.EditionManager.CurrentEdtion.SkinUpControls(Get.SkinManager.Skin);
            Get.EditionManager.CurrentEdtion.MainForm.Invalidate();
            ChangeManager.InvalidateLevel(Get.CurLevel);
            ChangeManager.PerformUpdate();
        }

        /// <summary>
        /// The logo colors depend on the active control color, so the logo is re-rendered before
        /// the UI refresh and before drawing resources are invalidated. Cached icons and images are
        /// kept.
        /// </summary>
        private void ColorSchema_ActiveColorChanged(object sender, EventArgs e)
        {
            SearchLogoInSkin();
            RefreshEverything();
            PritezaGraphic2D.InvalidateDrawingResources();
            LevelGraphic2D.InvalidateDrawingResources();
        }

        /// <summary>
        /// Reading Size on a disposed GDI+ image throws ArgumentException; that is used here as the
        /// test for a usable cached image.
        /// </summary>
        bool IsImageCorrect(Image image1)
        {
            try
            {
                var temp = image1.Size;
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Renders the metafile at multiplicator times its size in hundredths of an inch. Example:
        /// Width 192 at DpiX 96 is 2 inches, so 2 * 100 * 4 = 800 pixels; ToEven rounding turns 2.5
        /// into 2. The source rectangle starts 30 units below the top and is 45 units shorter, so
        /// 30 units are cut at the top and 15 at the bottom.
        /// </summary>
        private void LoadLogoFromStream(Stream metaFileStream, ColorMap[] colorMaps, float multiplicator = 4.0f)
        {
            int maskingTopPixels = 30;
            int maskingBottomPixels = 45;

            using (var metaFile = new Metafile(metaFileStream))
            {
                var metaFileHeader = metaFile.GetMetafileHeader();

                var width = (int)Math.Round((metaFile.Width / metaFileHeader.DpiX) * 100.0f * multiplicator, 0, MidpointRounding.ToEven);
                var height = (int)Math.Round((metaFile.Height / metaFileHeader.DpiY) * 100.0f * multiplicator, 0, MidpointRounding.ToEven);

                using (var bitmap = new Bitmap(width, height))
                {
                    using (var gr = Graphics.FromImage(bitmap))
                    {
                        var atts = new ImageAttributes();
                        // The remap table swaps the listed source colors for new ones while
                        // drawing.
                        atts.SetRemapTable(colorMaps);

                        gr.Clear(Color.Transparent);
                        gr.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                        GraphicsUnit pageUnit = GraphicsUnit.Pixel;

                        var rcMetafileBounds = metaFile.GetBounds(ref pageUnit);
                        // Three points give the upper-left, upper-right and lower-left corners, so
                        // the cropped source is stretched over the whole bitmap.
                        PointF[] destPara = { new PointF(0, 0), new PointF(bitmap.Width, 0), new PointF(0, bitmap.Height) };

                        // Mono's GDI+ draws a metafile only whole: there it is first drawn into a bitmap of its bounds.
                        Image source = metaFile;
                        if (Type.GetType("Mono.Runtime") != null) { source = new Bitmap(metaFile, (int)rcMetafileBounds.Width, (int)rcMetafileBounds.Height); rcMetafileBounds.Location = PointF.Empty; }
                        gr.DrawImage(source, destPara, new RectangleF(rcMetafileBounds.X, rcMetafileBounds.Y + maskingTopPixels,
                            rcMetafileBounds.Width, rcMetafileBounds.Height - maskingBottomPixels), pageUnit, atts);
                    }
                    // A copy is kept because the drawing bitmap is disposed when its using block
                    // ends.
                    logo = new Bitmap(bitmap);
                }
            }
        }

        /// <summary>
        /// A loose colorScheme.clr in Skin\&lt;URL&gt;\ under PritezaPath wins over the package
        /// entry. If neither exists, the current ColorSchema is left unchanged. skinStorage must
        /// already be non-null.
        /// </summary>
        private void TryToLoadColorSchemaFromSkin(string colorSchemaFilePath = null)
        {
            string path;


            if (!string.IsNullOrWhiteSpace(colorSchemaFilePath))
            {
                path = colorSchemaFilePath;
            }
            else
            {
                var activeSkinName = Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL;
                path = Get.PritezaSettings.PritezaPath + "\\Skin\\" + activeSkinName + "\\colorScheme.clr";
            }

            if (File.Exists(path))
            {
                using (FileStream fs = File.OpenRead(path))
                {
                    ColorSchema.InitFromFile(fs);
                }
            }
            else if (skinStorage.Contains("colorScheme.clr"))
            {
                using (var stream = skinStorage.GetFile("colorScheme.clr"))
                {
                    ColorSchema.InitFromFile(stream);
                }
            }
        }

        /// <summary>
        /// The one color listed is replaced by the scheme's active control color. The logo is read
        /// from the package if present, otherwise from SkinPath; File.OpenRead throws when it is in
        /// neither place, so the logo must exist in one of them.
        /// </summary>
        private void SearchLogoInSkin()
        {
            string logoFileName = "VIS-Logo-Dots.emf";

            ColorMap[] colorMaps =
            {
                new ColorMap() { OldColor = Color.FromArgb(255, 35, 31, 32), NewColor = ColorSchema.ActiveControlColor}
            };
            using (var fs = skinStorage.Contains(logoFileName) ? skinStorage.GetFile(logoFileName) : System.IO.File.OpenRead((Framework.Instance.PritezaSettings.SkinPath + "\\" + logoFileName)))
            {
                LoadLogoFromStream(fs, colorMaps);
            }
        }

        /// <summary>
        /// The caches are cleared after InitSkin, so the next lookups read from the new package and
        /// the new skin folders. SkinThemeChanged is raised last, so subscribers see the reloaded
        /// skin, a refreshed UI and invalidated drawing resources.
        /// </summary>
        private void SkinManager_SkinThemeChanging(object sender, EventArgs e)
        {
            InitSkin();
            htIcons.Clear();
            htImages.Clear();
            htCursors.Clear();
            htSVG.Clear();
            RefreshEverything();
            PritezaGraphic2D.InvalidateDrawingResources();
            LevelGraphic2D.InvalidateDrawingResources();
            SkinThemeChanged(null, null);
        }

        /// <summary>
        /// Tries SkinPath + Cursors\id first, so SkinPath is expected to end with a separator, then
        /// the Default skin's Cursors folder under PritezaPath. A read failure at one location
        /// falls through to the next. Found cursors are cached under the id as given.
        /// </summary>
        private System.Windows.Forms.Cursor TryLoadCursorFromFileSystem(string id)
        {
            System.Windows.Forms.Cursor result = null;
            if (htCursors.ContainsKey(id))
            {
                return htCursors[id] as System.Windows.Forms.Cursor;
            }
            string path;
            path = $"{Framework.Instance.PritezaSettings.SkinPath}Cursors\\{id}";
            FileInfo info = new FileInfo(path);
            if (info.Exists)
            {
                try
                {
                    using (var fs = File.OpenRead(path))
                    {
                        result = CreateCursor(fs);
                    }
                    htCursors.Add(id, result);
                    return result;
                }
                catch (Exception)
                {

                }
            }

            path = $"{Framework.Instance.PritezaSettings.PritezaPath}\\Skin\\Default\\Cursors\\{id}";
            info = new FileInfo(path);
            if (info.Exists)
            {
                try
                {
                    using (var fs = File.OpenRead(path))
                    {
                        result = CreateCursor(fs);
                    }
                    htCursors.Add(id, result);
                    return result;
                }
                catch (Exception)
                {

                }
            }

            if (result != null)
            {
                htCursors.Add(id, result);
            }
            return result;
        }

        /// <summary>
        /// Looks in Skin\&lt;current&gt;\Icons under PritezaPath, with Gray mapped to Default,
        /// using the DPI-compensated size for both the cache key and the .ico image selection. Any
        /// failure is reported and returns whatever icon was built so far, normally null.
        /// </summary>
        private Icon TryLoadIconFromFileSystem(string id, int size)
        {
            Icon icon = null;
            try
            {
                size = DpiCompensateHelper.CompensateDpi(size);
                Icon icon2 = LoadIconFromHashtable(id, size);
                if (icon2 != null)
                {
                    return icon2;
                }
                string currentSkin = "Default";
                try
                {
                    currentSkin = Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL;
                    if (currentSkin == "Gray")
                    {
                        currentSkin = "Default";
                    }
                }
                catch (Exception)
                {

                }
                string path = $"{Framework.Instance.PritezaSettings.PritezaPath}\\Skin\\{currentSkin}\\Icons\\{id}";
                FileInfo info = new FileInfo(path);
                if (info.Exists)
                {
                    icon = new Icon(path, new Size(size, size));
                    IconToHashtable(id, size, icon);
                    return icon;
                }
                path = Framework.Instance.PritezaSettings.PritezaPath + "\\Skin\\" + currentSkin + "\\Icons\\" + id;
                if (File.Exists(path))
                {
                    icon = new Icon(path, new Size(size, size));
                }
                if (icon != null)
                {
                    IconToHashtable(id, size, icon);
                }
                return icon;
            }
            catch (Exception ex2)
            {
                ErrorManager.Report("SkinManager::GetIconById", "Cannot load icon", ex2, "", true);
                return icon;
            }
        }

        /// <summary>
        /// Like the icon lookup, but it renders SVG\id from the current skin folder and passes
        /// skinUp through, so callers can render without recoloring. A missing file returns null
        /// without a report.
        /// </summary>
        private Bitmap TryLoadSVGFromFileSystem(string id, int size = 32, bool skinUp = true)
        {
            Bitmap bitmap = null;
            try
            {
                size = DpiCompensateHelper.CompensateDpi(size);
                Bitmap bitmap2 = LoadSVGFromHashtable(id, size);
                if (bitmap2 != null)
                {
                    return bitmap2;
                }
                string currentSkin = "Default";
                try
                {
                    currentSkin = Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL;
                    if (currentSkin == "Gray")
                    {
                        currentSkin = "Default";
                    }
                }
                catch (Exception)
                {

                }
                string path = Framework.Instance.PritezaSettings.PritezaPath + "\\Skin\\" + currentSkin + "\\SVG\\" + id;
                FileInfo info = new FileInfo(path);
                if (info.Exists)
                {
                    Color defaultFillColorForSvg = Color.FromArgb(67, 67, 67);
                    if (currentSkin != "Default")
                    {
                        defaultFillColorForSvg = Color.FromArgb(139, 139, 139);
                    }
                    bitmap = GetBitmapFromSVGImage(SvgDocument.Open(path), size, size, defaultFillColorForSvg, skinUp);
                    SVGToHashtable(id, size, bitmap);
                }
                return bitmap;
            }
            catch (Exception ex2)
            {
                ErrorManager.Report("SkinManager::TryLoadSVGFromFileSystem", "Cannot load icon", ex2, "", true);
                return bitmap;
            }
        }

        /// <summary>
        /// Checks the validated cache, then Skin\&lt;URL&gt;\Images under PritezaPath (Gray is not
        /// remapped here), then Skin\Default\Images. It returns null when SkinPath is null, before
        /// looking at any file.
        /// </summary>
        private Image TryLoadImageFromFileSystem(string id)
        {
            Image image = null;
            if (htImages.ContainsKey(id))
            {
                Image image2 = htImages[id];
                if (IsImageCorrect(image2))
                {
                    return image2;
                }
                htImages.Remove(id);
            }
            if (Framework.Instance.PritezaSettings.SkinPath == null)
            {
                return null;
            }
            string currentSkin = Get.PritezaSettings.CurrentUserSettings.CurrentSkin.URL;
            string path = Framework.Instance.PritezaSettings.PritezaPath + "\\Skin\\" + currentSkin + "\\Images\\" + id;
            FileInfo info = new FileInfo(path);
            if (info.Exists)
            {
                try
                {
                    // Copying into a new Bitmap and disposing the file-backed one releases the
                    // file, which GDI+ otherwise keeps open for the life of the image.
                    using (var fromFile = new Bitmap(path))
                    {
                        image = new Bitmap(fromFile);
                    }
                }
                catch (Exception)
                {

                }
                if (image != null)
                {
                    htImages.Add(id, image);
                    return image;
                }
            }
            path = Framework.Instance.PritezaSettings.PritezaPath + "\\Skin\\Default\\Images\\" + id;
            try
            {
                if (File.Exists(path))
                {
                    // Image.FromFile keeps the file open for as long as this cached image exists.
                    image = Image.FromFile(path);
                }
            }
            catch (Exception)
            {

            }
            if (image != null)
            {
                htImages.Add(id, image);
                return image;
            }
            return null;
        }
    }
}
