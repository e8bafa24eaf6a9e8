/*
 * Lists installed fonts, finds the file behind a font name, classifies that file as TrueType,
 * OpenType or PostScript, and maps the class to a skin icon. GetAllFonts enumerates through GDI,
 * with EnumFontCallback collecting unique full names into a static list kept for the process; it
 * then drops names a GDI+ Font cannot be built from. GetAllValidFonts asks GDI+ for its family
 * list instead. GetFontType uses GetFontFileName, which tries the registry font list and then a
 * scan of the Windows Fonts folder, and reads the file's header. GetFontIcon caches icons per font
 * name.
 */
namespace Priteza.Framework.Util
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using Microsoft.Win32;

    /// <summary>
    /// Provides font loading and handling services
    /// </summary>
    public class FontManager
    {
        #region WinAPI constants

        /// <summary>Character set specifier.</summary>
        private const int DEFAULT_CHARSET = 1;
        /// <summary>Pitch specifier.</summary>
        private const int DEFAULT_PITCH = 0;

        /// <summary>Maximum length of a face name.</summary>
        private const int LF_FACESIZE = 32;
        /// <summary>Maximum length of a full font name.</summary>
        private const int LF_FULLFACESIZE = 64;

        /// <summary>Platform specifier.</summary>
        private const string NT_PLATFORM = "Windows NT";
        /// <summary>Platform specifier.</summary>
        private const string WINDOWS_PLATFORM = "Windows";
        #endregion

        #region WinAPI functions

        /// <summary>Enumerates fonts.</summary>
        /// <param name="hDC">Device context handle.</param>
        /// <param name="iLOGFONT">Reference to LOGFONT structure used to specify criteria.</param>
        /// <param name="proc">Callback procedure address.</param>
        /// <param name="lParam">Extra data.</param>
        /// <param name="dwFlags">Parameter not in use (must be zero).</param>
        /// <returns>Zero to cancel enumeration, non-zero to continue.</returns>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        private static extern int EnumFontFamiliesEx(IntPtr hDC, ref LOGFONT iLOGFONT, FONTENUMPROC proc, int lParam, uint dwFlags);
        #endregion

        #region Structures

        /// <summary>Describes an enumerated font.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct ENUMLOGFONTEX
        {
            public LOGFONT elfLogFont;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FULLFACESIZE)]
            public string elfFullName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string elfStyle;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string elfScript;
        }

        /// <summary>Describes a logical font.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct LOGFONT
        {
            public int lfHeight;
            public int lfWidth;
            public int lfEscapement;
            public int lfOrientation;
            public int lfWeight;
            public byte lfItalic;
            public byte lfUnderline;
            public byte lfStrikeOut;
            public byte lfCharSet;
            public byte lfOutPrecision;
            public byte lfClipPrecision;
            public byte lfQuality;
            public byte lfPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LF_FACESIZE)]
            public string lfFaceName;
        }

        /// <summary>Offset table at the beginning of a font file.</summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct OFF_TABLE
        {
            /// <summary>
            /// Fields follow file order with no padding (Pack = 1), 12 bytes in all. GetFontType
            /// swaps each byte pair first because the file stores these words big-endian.
            /// </summary>
            public ushort uMajorVersion;
            public ushort uMinorVersion;
            public ushort uNumOfTables;
            public ushort uSearchRange;
            public ushort uEntrySelector;
            public ushort uRangeShift;
        }

        /// <summary>Table directory entry of a font file.</summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct TABLE_DIRECTORY
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string szTag; //table name
            public uint uCheckSum; //Check sum
            public uint uOffset; //Offset from beginning of file
            public uint uLength; //length of the table in bytes
        }

        /// <summary>Function prototype.</summary>
        private delegate int FONTENUMPROC(IntPtr lpelfe, IntPtr lpntme, int fontType, int lParam);
        #endregion

        #region Constructor

        /// <summary>
        /// Only static members exist, so no instance can be made.
        /// </summary>
        private FontManager() { /* empty */}
        #endregion

        #region Utility

        /// <summary>
        /// Filled by EnumFontCallback during GetAllFonts and never cleared, so names from earlier
        /// calls stay and later calls only add new ones.
        /// </summary>
        private static readonly ArrayList enumeratedFontList = new ArrayList();

        private static ArrayList enumeratedFonts
        {
            get { return enumeratedFontList; }
        }
        #endregion

        #region Font Enumeration

        /// <summary>
        /// Gets array of string containing installed fonts
        /// </summary>
        /// <remarks>Syntetic fonts will not be included in this array</remarks>
        public static ICollection GetAllFonts()
        {
            // A Graphics over the desktop window (handle zero) supplies the device context that
            // GDI enumerates against. The HDC is released before the Graphics is disposed.
            var gfx = Graphics.FromHwnd(IntPtr.Zero);
            var dc = gfx.GetHdc();
            // An empty face name with DEFAULT_CHARSET asks EnumFontFamiliesEx for fonts in every
            // character set, so one face can be reported several times; the callback filters out
            // the repeats.
            var logFont = new LOGFONT { lfHeight = 0, lfCharSet = DEFAULT_CHARSET, lfPitchAndFamily = DEFAULT_PITCH, lfFaceName = String.Empty };
            var callback = new FONTENUMPROC(EnumFontCallback);
            // The callback runs inside this call, so the list is complete once it returns.
            EnumFontFamiliesEx(dc, ref logFont, callback, 0, 0);
            gfx.ReleaseHdc(dc);
            gfx.Dispose();

            // The ArrayList is copied into a string array so Array.Sort can order it before
            // filtering.
            var sortedArray = new String[enumeratedFonts.Count];
            Array.Copy(enumeratedFonts.ToArray(), sortedArray, enumeratedFonts.Count);
            Array.Sort(sortedArray);

            return GetOnlyProperFonts(sortedArray);
        }

        private static ICollection GetOnlyProperFonts(String[] families)
        {
            ArrayList lst = new ArrayList();
            foreach (String str in families)
            {
                try
                {
                    // Building a 10-point Font is the test. A name rejected with ArgumentException
                    // is skipped; any other exception propagates.
                    Font ft = new Font(str, 10);
                    ft.Dispose();
                    lst.Add(str);
                }
                catch (ArgumentException)
                {
                }
            }

            return lst;
        }

        /// <summary>
        /// Gets array of string containing intalled valid fonts
        /// </summary>
        public static ICollection GetAllValidFonts()
        {
            // Unlike GetAllFonts, this keeps the GDI+ family order. It admits only families that
            // have a regular style, a non-empty name and a constructible Font.
            var families = FontFamily.Families;
            var lst = new ArrayList();
            foreach (var fontFamily in families)
            {
                try
                {
                    if (fontFamily.IsStyleAvailable(FontStyle.Regular))
                    {
                        if (!String.IsNullOrEmpty(fontFamily.Name))
                        {
                            var ft = new Font(fontFamily, 10);
                            ft.Dispose();
                            lst.Add(fontFamily.Name);
                        }
                    }
                }
                catch (ArgumentException)
                {
                }
            }

            return lst;
        }

        private static List<String> registeredFontNames;

        /// <summary>
        /// Gets the sorted names of the fonts registered in the system registry.
        /// </summary>
        private static List<String> RegisteredFontNames
        {
            get
            {
                // The list is read once and cached for the process. A missing key leaves an empty
                // list that is never reread.
                if (registeredFontNames == null)
                {
                    // Win32NT selects the Windows NT registry branch; any other platform selects
                    // the Windows branch.
                    var keyName = Environment.OSVersion.Platform == PlatformID.Win32NT ? NT_PLATFORM : WINDOWS_PLATFORM;
                    using (var regkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\" + keyName + @"\CurrentVersion\Fonts\"))
                    {
                        registeredFontNames = new List<String>();
                        if (regkey != null)
                        {
                            // Only the value names are kept, sorted so GetFontFileName tests them
                            // in a fixed order. The values themselves are read back per lookup.
                            registeredFontNames.AddRange(regkey.GetValueNames());
                            registeredFontNames.Sort();
                        }
                    }
                }
                return registeredFontNames;
            }
        }


        #endregion

        private static String GetFontFileName(String fontName)
        {
            var fileName = String.Empty;
            try
            {
                // Matching is a case-insensitive prefix test: an entry matches when it begins with
                // the requested name, and the first match in sorted order wins. So abc matches an
                // entry abc (TrueType), but also abcd if that sorts first.
                fontName = fontName.ToLower(CultureInfo.InvariantCulture);
                foreach (var fontFileName in RegisteredFontNames)
                {
                    if (String.Compare(fontFileName.ToLower(CultureInfo.InvariantCulture), 0, fontName, 0, fontName.Length) == 0)
                    {
                        var keyName = Environment.OSVersion.Platform == PlatformID.Win32NT ? NT_PLATFORM : WINDOWS_PLATFORM;
                        // The key is reopened to read the matched value. Any failure, including a
                        // missing key, is swallowed and leaves fileName empty.
                        using (var regkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\" + keyName + @"\CurrentVersion\Fonts\"))
                        {
                            fileName = (String)regkey.GetValue(fontFileName);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }

            // As a fallback, the first file in the Windows Fonts folder whose name starts with the
            // lowercased font name is used.
            if (fileName == String.Empty)
            {
                var files = Directory.GetFiles(Path.GetFullPath(Environment.GetEnvironmentVariable("windir") + @"\Fonts\"));
                foreach (var file in files)
                {
                    var fontFileName = Path.GetFileName(file);
                    if (String.Compare(fontFileName.ToLower(CultureInfo.InvariantCulture), 0, fontName, 0, fontName.Length) == 0)
                    {
                        fileName = fontFileName;
                        break;
                    }
                }
            }
            // Registry values may hold a full path; only the file name is returned because
            // GetFontType combines it with the Windows Fonts folder. An unmatched name yields an
            // empty string.
            return Path.GetFileName(fileName);
        }

        private static byte[] SwapBytes(byte[] srcBytes)
        {
            // Swaps each pair of bytes, turning big-endian 16-bit words into the order Marshal
            // reads on a little-endian machine. With an odd length, the last byte of the result
            // stays zero.
            var dstBytes = new byte[srcBytes.Length];
            for (var i = 0; i < srcBytes.Length - 1; i += 2)
            {
                dstBytes[i] = srcBytes[i + 1];
                dstBytes[i + 1] = srcBytes[i];
            }

            return dstBytes;
        }

        /// <summary>
        /// Gets the type of the font.
        /// </summary>
        /// <param name="fontName">Name of the font.</param>
        /// <returns></returns>
        public static FontType GetFontType(String fontName)
        {
            // PostScript is the answer whenever the file cannot be found or read, or its header is
            // not version 1.0.
            var fnt = FontType.PostScript;
            fontName = GetFontFileName(fontName);
            // If GetFontFileName found nothing, this path is the Fonts folder itself, File.Exists
            // is false, and PostScript is returned.
            var filePath = Path.GetFullPath(Environment.GetEnvironmentVariable("windir") + @"\Fonts\" + fontName);
            var fileStr = (FileStream)null;
            var br = (BinaryReader)null;
            try
            {
                if (File.Exists(filePath))
                {
                    fileStr = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    br = new BinaryReader(fileStr);

                    // Reads the 12-byte offset table from the start of the file.
                    var bytes = br.ReadBytes(Marshal.SizeOf(typeof(OFF_TABLE)));
                    bytes = SwapBytes(bytes); //if little-endian

                    // The swapped bytes are copied to unmanaged memory so PtrToStructure can lay
                    // them over OFF_TABLE.
                    var ptrBuffer = Marshal.AllocHGlobal(bytes.Length);
                    Marshal.Copy(bytes, 0, ptrBuffer, bytes.Length);
                    var offTable = (OFF_TABLE)Marshal.PtrToStructure(ptrBuffer, typeof(OFF_TABLE));
                    Marshal.FreeHGlobal(ptrBuffer);

                    // br is left just after the offset table, where DetectTrueTypeOrOpenType
                    // starts reading directory entries.
                    DetectTrueTypeOrOpenType(ref fnt, offTable, br);
                }
            }
            catch
            {
            }
            finally
            {
                if (br != null) br.Close();
                if (fileStr != null) fileStr.Close();
            }

            return fnt;
        }

        private static void DetectTrueTypeOrOpenType(ref FontType fnt, OFF_TABLE offTable, BinaryReader br)
        {
            // Version 1.0 marks a TrueType file; any other value leaves fnt unchanged.
            if (offTable.uMajorVersion == 1 && offTable.uMinorVersion == 0)
            {
                fnt = FontType.TrueType;

                var tableDir = new TABLE_DIRECTORY();

                // Directory entries are read one after another from the current position. The
                // first entry whose tag equals dsig, compared case-insensitively, makes the result
                // OpenType and ends the scan.
                for (var i = 0; i < offTable.uNumOfTables; i++)
                {
                    var bytes = br.ReadBytes(Marshal.SizeOf(typeof(TABLE_DIRECTORY)));
                    var ptrBuffer = Marshal.AllocHGlobal(bytes.Length);
                    Marshal.Copy(bytes, 0, ptrBuffer, bytes.Length);
                    tableDir = (TABLE_DIRECTORY)Marshal.PtrToStructure(ptrBuffer, typeof(TABLE_DIRECTORY));
                    Marshal.FreeHGlobal(ptrBuffer);

                    if (tableDir.szTag != null && tableDir.szTag.ToLower(CultureInfo.InvariantCulture) == "dsig")
                    {
                        fnt = FontType.OpenType;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Font enumeration callback function.
        /// </summary>
        /// <param name="lpelfe">ENUMLOGFONTEX structure</param>
        /// <param name="lpntme">NEWTEXTMETRICEX structure</param>
        /// <param name="fontType">Type of the font</param>
        /// <param name="lParam">Extra data</param>
        /// <returns>Zero to cancel enumeration, non-zero to continue</returns>
        private static int EnumFontCallback(IntPtr lpelfe, IntPtr lpntme, int fontType, int lParam)
        {
            // lpelfe points at a structure owned by GDI, so it is copied into a managed struct
            // before use.
            var font = (ENUMLOGFONTEX)Marshal.PtrToStructure(lpelfe, typeof(ENUMLOGFONTEX));
            // IndexOf is a linear search that keeps each full name once, however many times GDI
            // reports it.
            if (enumeratedFonts.IndexOf(font.elfFullName) == -1)
                enumeratedFonts.Add(font.elfFullName);

            // Returning non-zero tells GDI to keep enumerating.
            return 1;
        }

        public static Image GetInvalidFontIcon()
        {
            var img = global::Priteza.Framework.Get.SkinManager.GetImageById(@"Fonts\Invalid.bmp");
            if (img == null)
            {
                return null;
            }
            // The skin image is copied into a new Bitmap before its default transparent colour is
            // keyed out, so the skin image itself is not changed. Each call returns a fresh,
            // uncached bitmap.
            var validImage = new Bitmap(img);
            validImage.MakeTransparent();
            return validImage;
        }

        /// <summary>
        /// Cache of icons by font name. Entries are shared between callers, so disposing a returned
        /// image breaks later lookups.
        /// </summary>
        private static Dictionary<string, Image> mapFontImages = new Dictionary<string, Image>();

        public static Image GetFontIcon(String fontName)
        {
            // Keys are case-sensitive, so the same font under different casing is resolved and
            // cached separately.
            if (mapFontImages.ContainsKey(fontName))
                return mapFontImages[fontName];

            var fontType = GetFontType(fontName);
            Image img = null;

            // Only OpenType and TrueType have icons; PostScript leaves img null.
            switch (fontType)
            {
                case FontType.OpenType:
                    img = global::Priteza.Framework.Get.SkinManager.GetImageById(@"Fonts\OpenType.bmp");
                    break;
                case FontType.TrueType:
                    img = global::Priteza.Framework.Get.SkinManager.GetImageById(@"Fonts\TrueType.bmp");
                    break;
            }

            // A null result is not cached, so a font without an icon re-reads its font file on
            // every call.
            if (img == null)
            {
                return null;
            }
            var validImage = new Bitmap(img);
            validImage.MakeTransparent();
            mapFontImages.Add(fontName, validImage);
            return validImage;
        }
    }
}
