/*
 * Recognises pattern and wallboard files by their extension and lists such files below a folder.
 * IsPattern and IsWallboard compare Path.GetExtension with the list exactly, so letter case must
 * match. EnumerateFiles matches the name's ending without regard to case, so the two paths can
 * disagree: Wall.BRD is listed as a wallboard, yet IsWallboard returns false for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Document
{
    public sealed class FileFormatManager
    {
        private static readonly string[] PatternExtensions = { ".pat", ".tpat" };
        private static readonly string[] WallboardExtensions = { ".brd", ".wboard" };

        public static bool IsPattern(string path)
        {
            return IsOfKind(path, PatternExtensions);
        }

        public static bool IsWallboard(string path)
        {
            return IsOfKind(path, WallboardExtensions);
        }

        public static string[] GetPatternExtensions()
        {
            // The same array instance the class checks against is returned, so a write into it
            // changes what later checks accept.
            return PatternExtensions;
        }

        public static string[] GetWallboardExtensions()
        {
            return WallboardExtensions;
        }

        public static IEnumerable<string> EnumeratePatterns(string path, SearchOption searchOption)
        {
            return EnumerateFiles(path, PatternExtensions, searchOption);
        }

        public static IEnumerable<string> EnumerateWallboards(string path, SearchOption searchOption)
        {
            return EnumerateFiles(path, WallboardExtensions, searchOption);
        }

        public static IEnumerable<string> EnumerateFiles(string path, string[] extensions, SearchOption searchOption)
        {
            // Every file is enumerated lazily and filtered by suffix, so the folder is only read
            // as the result is iterated. A missing folder throws from Directory.EnumerateFiles.
            return Directory.EnumerateFiles(path, "*.*", searchOption).Where(a => EndsWithAnyOf(a, extensions));
        }

        private static bool EndsWithAnyOf(string path, IEnumerable<string> extensions)
        {
            // For example, Floor.TPAT matches .tpat here because the comparison ignores case.
            return extensions.Any(a => path.EndsWith(a, StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsOfKind(string path, IEnumerable<string> extensions)
        {
            string extension;
            try
            {
                // A null path yields a null extension, which matches nothing. An exception from
                // GetExtension is reported and gives false.
                extension = Path.GetExtension(path);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("FileFormatManager::IsPattern", "Error getting extension of the file: " + path, ex);
                return false;
            }
            // The comparison is ordinal and case-sensitive, so .pat matches but .PAT does not.
            return extensions.Any(a => a == extension);
        }
    }
}
