/*
 * Produces unused file or folder paths by appending or substituting a counter, and reduces names
 * to ASCII. The public Generate methods pass through to two private GenerateNextName overloads.
 * Both split the path with SplitPath and hand the directory, bare name and extension to
 * BuildNextFreeName, which probes the file system until neither a file nor a folder has the
 * candidate path. The masked overload first asks FindMask for the longest run of the mask
 * character in the name, and the counter replaces that run. IncrementPathName works on strings
 * only and never touches the disk.
 */
using System;
using System.IO;
using System.Text;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Provides methods for automatic generation file and folder names
    /// </summary>
    public class FileNameGenerator
    {
        /// <summary>
        /// Only static members are used, so the private constructor blocks instances.
        /// </summary>
        private FileNameGenerator()
        {
        }

        /// <summary>
        /// Generates the next name for exist file or folder
        /// </summary>
        /// <param name="fullFolderPath">The full folder path.</param>
        /// <param name="maskSymbol">The mask symbol.</param>
        /// <returns></returns>
        private static String GenerateNextName(String fullFolderPath, char maskSymbol)
        {
            var directory = "";
            var name = "";
            var ext = "";
            SplitPath(fullFolderPath, out directory, out name, out ext);

            // There is no existence check here, so a numbered candidate is returned even when the
            // given path is free. With no mask character in the name, FindMask yields an empty
            // mask and the counter is appended instead.
            return BuildNextFreeName(directory, name, ext, FindMask(name, maskSymbol));
        }

        private static String GenerateNextName(String fullPath)
        {
            // A path that is not taken is returned as it is; only a taken one gets a number.
            if (File.Exists(fullPath) || Directory.Exists(fullPath))
            {
                var directory = "";
                var name = "";
                var ext = "";
                SplitPath(fullPath, out directory, out name, out ext);

                // An empty mask makes BuildNextFreeName append the counter: dir\report.txt becomes
                // dir\report1.txt, or dir\report2.txt if that also exists.
                return BuildNextFreeName(directory, name, ext, "");
            }
            return fullPath;
        }

        private static String BuildNextFreeName(String directory, String name, String ext, String maskSymbol)
        {
            int maxNumber = 1;
            // This is the position of the right-most mask occurrence, where the counter is
            // written; it is only used when the mask is not empty.
            var lastSymbolPos = name.LastIndexOf(maskSymbol);

            String fullPath, nameNextName;
            do
            {
                // The counter is left-padded with zeros to the mask length and grows past it when
                // it needs more digits: mask ### gives 001, 002 … 999, then 1000. An empty mask
                // adds no padding.
                var numberStr = new String('0', Math.Max(maskSymbol.Length - (maxNumber).ToString().Length, 0)) + maxNumber++;

                if (maskSymbol != "")
                {
                    // The text before and after the mask is kept, so photo_###_a with counter 7
                    // becomes photo_007_a.
                    nameNextName = name.Substring(0, lastSymbolPos) + numberStr + name.Substring(lastSymbolPos + maskSymbol.Length);
                }
                else
                {
                    nameNextName = name + numberStr;
                }

                if (ext != "")
                {
                    nameNextName += "." + ext;
                }

                // SplitPath removed the extension's dot, so the dot is added back above before the
                // directory is joined with the platform separator.
                fullPath = directory + Path.DirectorySeparatorChar + nameNextName;
            } while (File.Exists(fullPath) || Directory.Exists(fullPath));

            return fullPath;
        }

        private static void SplitPath(String fullPath, out String directory, out String name, out String ext)
        {
            directory = Path.GetDirectoryName(fullPath);
            name = Path.GetFileNameWithoutExtension(fullPath);
            ext = Path.GetExtension(fullPath);

            // Path.GetExtension returns the extension with its leading dot, or an empty string
            // when there is none. The dot is stripped so BuildNextFreeName can test for an empty
            // extension and add exactly one dot back.
            if (ext.StartsWith("."))
            {
                ext = ext.Substring(1);
            }
        }

        private static String FindMask(String name, char maskSymbol)
        {
            var maskSb = "";
            String oldMask;
            String newMask;

            // Grows a string of the mask character one symbol at a time until the name no longer
            // contains it. The last string built is one symbol too long, so Substring(1) drops
            // one. For photo### and '#': #, ## and ### are found but #### is not, so ### is
            // returned. A name without the character gives an empty mask.
            do
            {
                oldMask = name;
                newMask = maskSb + maskSymbol;
                maskSb = newMask;
            } while (name.LastIndexOf(newMask) != -1);

            return maskSb.Substring(1);
        }

        /// <summary>
        /// Generates the next folder name for exist folder
        /// </summary>
        /// <param name="fullFolderPath">The full folder path.</param>
        /// <returns></returns>
        public static String GenerateNextFolderName(String fullFolderPath)
        {
            return GenerateNextName(fullFolderPath);
        }

        /// <summary>
        /// Generates the next folder name for exist folder
        /// </summary>
        /// <param name="fullFolderPath">The full folder path.</param>
        /// <param name="maskSymbol">The mask symbol.</param>
        /// <returns></returns>
        public static String GenerateNextFolderName(String fullFolderPath, char maskSymbol)
        {
            return GenerateNextName(fullFolderPath, maskSymbol);
        }

        /// <summary>
        /// Generates the next file name for exist file.
        /// </summary>
        /// <param name="fullFileName">Full name of the file.</param>
        /// <returns></returns>
        public static String GenerateNextFileName(String fullFileName)
        {
            return GenerateNextName(fullFileName);
        }

        /// <summary>
        /// Generates the next file name for exist file.
        /// </summary>
        /// <param name="fullFileName">Full name of the file.</param>
        /// <param name="maskSymbol">The mask symbol.</param>
        /// <returns></returns>
        public static String GenerateNextFileName(String fullFileName, char maskSymbol)
        {
            return GenerateNextName(fullFileName, maskSymbol);
        }

        public static String GetValidAsciiFileName(String unicodeFileName)
        {
            var asciiEncoding = Encoding.ASCII;
            var unicodeEncoding = Encoding.Unicode;

            var unicodeBytes = unicodeEncoding.GetBytes(unicodeFileName);
            // Characters ASCII cannot represent become '?' through the encoding's default
            // replacement. The next steps then turn every '?' into '_', including any '?' already
            // in the input, so café gives caf_.
            var asciiBytes = Encoding.Convert(unicodeEncoding, asciiEncoding, unicodeBytes);

            var asciiChars = new char[asciiEncoding.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
            asciiEncoding.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);

            var asciiString = new StringBuilder();
            asciiString.Append(asciiChars);
            asciiString.Replace('?', '_');

            return asciiString.ToString();
        }

        public static string IncrementPathName(string fileName, string fileNameMask, string mask)
        {
            // The counter is read from fileName at the place where mask sits in fileNameMask, so
            // the two strings must line up up to that point. If mask is absent from fileNameMask,
            // the index is -1 and Substring throws.
            var maskIndex = fileNameMask.IndexOf(mask);
            var maskLength = mask.Length;
            int number;
            // Example: fileNameMask img_###.jpg, mask ###, fileName img_007.jpg reads 007,
            // increments it to 8 and pads it to 008, giving img_008.jpg. If the slot is not a
            // number, fileName is returned unchanged.
            if (int.TryParse(fileName.Substring(maskIndex, maskLength), out number))
            {
                var filledNumber = new String('0', Math.Max(mask.Length - (++number).ToString().Length, 0)) + number;
                // Replace substitutes every occurrence of mask in fileNameMask, not only the one
                // that was read.
                return fileNameMask.Replace(mask, filledNumber);
            }
            return fileName;
        }
    }
}
