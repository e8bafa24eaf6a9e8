/*
 * Turns an ASCII string into a Code 128 barcode image. Code128Encoder picks a start set from the
 * first two characters. It then asks Code128Code for each character's values, carrying the current
 * set from call to call, and appends the checksum and the stop value. BarcodeImageBuilder sums the
 * module widths of those values' patterns to size a bitmap, then paints the bars. Code128 wraps a
 * stored string and draws it through the same builder.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
namespace Code128Encoding
{
    internal class Code128Encoder
    {
        /// <summary>
        /// Filled once by the constructor; Codes hands out this same array, so a caller's changes
        /// to it are seen by later readers.
        /// </summary>
        private int[] codes;
        public Code128Encoder(string AsciiData)
        {
            codes = Encode(AsciiData);
        }
        public int[] Codes
        {
            get { return codes; }
        }
        /// <summary>
        /// Encoding.ASCII turns non-ASCII characters into '?' before encoding. For an empty string
        /// both lookahead sets default to B, which gives start B, checksum 104 % 103 = 1 and the
        /// values {104, 1, 106}.
        /// </summary>
        private int[] Encode(string asciiData)
        {
            byte[] ab = Encoding.ASCII.GetBytes(asciiData);
            Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed fisrt = ab.Length > 0 ? Priteza.Framework.Barcode.GenCode128.Code128Code.CodesetAllowedForChar(ab[0]) : Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed.CodeB;
            Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed second = ab.Length > 1 ? Priteza.Framework.Barcode.GenCode128.Code128Code.CodesetAllowedForChar(ab[1]) : Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed.CodeB;
            // Only the first two characters steer the start set; later set changes are left to
            // CodesForChar.
            Priteza.Framework.Barcode.GenCode128.CodeSet c = GetBestStartSet(fisrt, second);

            ArrayList arrayList = new ArrayList(ab.Length + 3);
            arrayList.Add(Priteza.Framework.Barcode.GenCode128.Code128Code.StartCodeForCodeSet(c));
            for (int i = 0; i < ab.Length; i++)
            {
                int ch = (int)ab[i];
                // -1 marks the last character, so CodesForChar treats the following set as open to
                // either.
                int nextCh = ab.Length > i + 1 ? (int)ab[i + 1] : -1;
                // c is passed by ref because a set switch made inside CodesForChar must carry on
                // to the following characters.
                arrayList.AddRange(Priteza.Framework.Barcode.GenCode128.Code128Code.CodesForChar(ch, nextCh, ref c));
            }
            // The checksum weights the start value by 1 and each later value by its position,
            // shifts and switches included. For "AB": start B is 104, 'A' is 33 and 'B' is 34, so
            // 104 + 1*33 + 2*34 = 205 and 205 % 103 = 102, giving {104, 33, 34, 102, 106}.
            int checkSum = (int)arrayList[0];
            for (int i = 1; i < arrayList.Count; i++)
            {
                int itemValue = (int)arrayList[i];
                checkSum += i * itemValue;
            }
            arrayList.Add(checkSum % 103);
            arrayList.Add(Priteza.Framework.Barcode.GenCode128.Code128Code.StopCode());

            return arrayList.ToArray(typeof(int)) as int[];
        }

        /// <summary>
        /// Scores +1 for each of the two characters that only set A holds and -1 for each that only
        /// set B holds; a positive score starts in A, zero or less in B. Example: a control
        /// character followed by a lower-case letter scores 1 - 1 = 0, so B.
        /// </summary>
        private Priteza.Framework.Barcode.GenCode128.CodeSet GetBestStartSet(Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed first, Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed second)
        {
            int unionStart = 0;
            if (first == Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed.CodeA)
                unionStart = 1;
            int unionScore = unionStart - (first == Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed.CodeB ? 1 : 0);
            unionScore += (second == Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed.CodeA ? 1 : 0);
            unionScore -= (second == Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed.CodeB ? 1 : 0);
            if (unionScore <= 0)
                return Priteza.Framework.Barcode.GenCode128.CodeSet.CodeB;

            return Priteza.Framework.Barcode.GenCode128.CodeSet.CodeA;
        }
    }

    /// <summary>
    /// Draws a Code 128 symbol: black bars on white, each module weight pixels wide, the bars a
    /// quarter of the symbol width high but at least 20 pixels; a quiet zone of 10 modules on
    /// either side when asked for.
    /// </summary>
    internal static class BarcodeImageBuilder
    {
        private const int QuietZoneModules = 10;

        public static Image MakeBarcodeImage(string inputData, int weight, bool addQuietZone)
        {
            int[] codes = new Code128Encoder(inputData).Codes;
            // Each data value's pattern sums to 11 modules and the stop pattern to 13, so "AB"
            // (start, two characters, checksum, stop) needs 4*11 + 13 = 57 modules.
            int modules = 0;
            foreach (int code in codes)
            {
                foreach (char width in Priteza.Framework.Barcode.GenCode128.Code128Code.Pattern(code))
                {
                    modules += width - '0';
                }
            }
            int quietZone = addQuietZone ? QuietZoneModules : 0;
            int imageWidth = (modules + 2 * quietZone) * weight;
            // With weight 1 and no quiet zone, 57 modules give a width of 57 pixels and a height
            // of max(20, 57/4 = 14) = 20.
            int imageHeight = System.Math.Max(20, imageWidth / 4);
            Bitmap bitmap = new Bitmap(imageWidth, imageHeight);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                // Drawing starts past the left quiet zone; the right one stays white from the
                // earlier Clear.
                int x = quietZone * weight;
                foreach (int code in codes)
                {
                    string pattern = Priteza.Framework.Barcode.GenCode128.Code128Code.Pattern(code);
                    // The widths alternate bar, space, bar, ..., starting with a bar.
                    for (int i = 0; i < pattern.Length; i++)
                    {
                        int width = (pattern[i] - '0') * weight;
                        // Spaces are not painted; the white from Clear shows through and x just
                        // moves on.
                        if (i % 2 == 0)
                        {
                            graphics.FillRectangle(Brushes.Black, x, 0, width, imageHeight);
                        }
                        x += width;
                    }
                }
            }
            return bitmap;
        }
    }
}
namespace Priteza.Framework.Barcode.GenCode128
{
    /// <summary>
    /// The code sets a symbol can be in; data starts in A or B.
    /// </summary>
    public enum CodeSet
    {
        CodeA,
        CodeB
    }

    /// <summary>
    /// The Code 128 symbol values and their bar patterns. Set A holds the control characters and
    /// upper case, set B upper and lower case; a character outside the current set is either
    /// shifted for itself alone or, when the next one needs that set too, the set is switched.
    /// </summary>
    public static class Code128Code
    {
        public enum CodeSetAllowed
        {
            CodeA,
            CodeB,
            CodeAorB
        }

        /// <summary>
        /// These are symbol values, not ASCII codes; each indexes Patterns like the data values do.
        /// </summary>
        private const int CodeShift = 98;
        private const int CodeSwitchToB = 100;
        private const int CodeSwitchToA = 101;
        private const int CodeStartA = 103;
        private const int CodeStartB = 104;
        private const int CodeStop = 106;

        // Widths of bar, space, bar, space, bar, space in modules for values 0 to 105, and the
        // seven widths of the stop symbol.
        private static readonly string[] Patterns =
        {
            "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
            "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
            "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
            "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
            "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
            "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
            "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
            "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
            "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
            "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
            "114131", "311141", "411131", "211412", "211214", "211232", "2331112"
        };

        /// <summary>
        /// code must lie in 0-106; anything else makes the array access throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static string Pattern(int code)
        {
            return Patterns[code];
        }

        /// <summary>
        /// Bytes from Encoding.ASCII lie in 0-127, so 32-95 (space, digits, upper case,
        /// punctuation) fit both sets, values below 32 fit only A and 96-127 fit only B.
        /// </summary>
        public static CodeSetAllowed CodesetAllowedForChar(int charAscii)
        {
            if (charAscii < 32)
                return CodeSetAllowed.CodeA;
            if (charAscii >= 96)
                return CodeSetAllowed.CodeB;
            return CodeSetAllowed.CodeAorB;
        }

        public static int StartCodeForCodeSet(CodeSet codeSet)
        {
            return codeSet == CodeSet.CodeA ? CodeStartA : CodeStartB;
        }

        public static int StopCode()
        {
            return CodeStop;
        }

        /// <summary>
        /// The values for one character: its own value, preceded by a shift or a set switch when
        /// the current set lacks it. A switch changes currentSet; nextCharAscii is -1 at the end.
        /// </summary>
        public static int[] CodesForChar(int charAscii, int nextCharAscii, ref CodeSet currentSet)
        {
            // A character that both sets hold, or that the current set holds, needs no extra
            // value.
            CodeSetAllowed allowed = CodesetAllowedForChar(charAscii);
            if (allowed == CodeSetAllowed.CodeAorB
                || (allowed == CodeSetAllowed.CodeA && currentSet == CodeSet.CodeA)
                || (allowed == CodeSetAllowed.CodeB && currentSet == CodeSet.CodeB))
            {
                return new[] { ValueInCodeSet(charAscii, currentSet) };
            }

            CodeSet otherSet = currentSet == CodeSet.CodeA ? CodeSet.CodeB : CodeSet.CodeA;
            CodeSetAllowed nextAllowed = nextCharAscii < 0 ? CodeSetAllowed.CodeAorB : CodesetAllowedForChar(nextCharAscii);
            // Switch when the next character also fits the other set, either because it fits any
            // set or because it needs the same one; otherwise shift. Example in set B: LF (10)
            // before '0' gives {101, 74} and leaves the set at A, while LF before 'a' gives {98,
            // 74} and the set stays B.
            if (nextAllowed == CodeSetAllowed.CodeAorB || nextAllowed == allowed)
            {
                currentSet = otherSet;
                return new[] { otherSet == CodeSet.CodeA ? CodeSwitchToA : CodeSwitchToB, ValueInCodeSet(charAscii, otherSet) };
            }
            return new[] { CodeShift, ValueInCodeSet(charAscii, otherSet) };
        }

        private static int ValueInCodeSet(int charAscii, CodeSet codeSet)
        {
            // In set A the control characters 0-31 follow the upper case, as values 64-95.
            if (codeSet == CodeSet.CodeA && charAscii < 32)
                return charAscii + 64;
            // Apart from control characters in set A, the value is the ASCII code minus 32 in
            // either set: space is 0, 'A' is 33 and 'a' is 65.
            return charAscii - 32;
        }
    }

    /// <summary>
    /// Both image methods build a new image on each call, one pixel per module with no quiet zone;
    /// GetText returns the stored string.
    /// </summary>
    public class Code128 : IDrawBarcodeAdapter
    {
        string _code;

        public Code128(string code)
        {
            _code = code;
        }
        private string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        #region IDrawBarcodeAdapter Members

        public Image CreateBitmapForPrint(int dpi)
        {
            return Code128Encoding.BarcodeImageBuilder.MakeBarcodeImage(Code, 1, false);
        }

        public Image CreateThumbnail(Size size)
        {
            return Code128Encoding.BarcodeImageBuilder.MakeBarcodeImage(Code, 1, false);
        }

        public string GetText()
        {
            return Code;
        }
        #endregion
    }
}
