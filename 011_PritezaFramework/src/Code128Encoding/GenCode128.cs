using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
namespace Code128Encoding
{
    /// <summary>
    /// Turns ASCII text into Code 128 symbol values in this order: start code, data codes,
    /// checksum, stop code.
    /// </summary>
    internal class Code128Encoder
    {
        private int[] codes;
        public Code128Encoder(string AsciiData)
        {
            codes = Encode(AsciiData);
        }
        public int[] Codes
        {
            get { return codes; }
        }
        private int[] Encode(string asciiData)
        {
            // Encoding.ASCII replaces characters outside ASCII with '?', so that character is what
            // gets encoded.
            byte[] ab = Encoding.ASCII.GetBytes(asciiData);
            // A missing first or second character counts as CodeB, so empty and one-character
            // input still get a start set.
            Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed fisrt = ab.Length > 0 ? Priteza.Framework.Barcode.GenCode128.Code128Code.CodesetAllowedForChar(ab[0]) : Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed.CodeB;
            Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed second = ab.Length > 1 ? Priteza.Framework.Barcode.GenCode128.Code128Code.CodesetAllowedForChar(ab[1]) : Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed.CodeB;
            Priteza.Framework.Barcode.GenCode128.CodeSet c = GetBestStartSet(fisrt, second);

            // The capacity is the start, checksum and stop codes plus one code per byte. Set
            // switches only grow the list.
            ArrayList arrayList = new ArrayList(ab.Length + 3);
            arrayList.Add(Priteza.Framework.Barcode.GenCode128.Code128Code.StartCodeForCodeSet(c));
            for (int i = 0; i < ab.Length; i++)
            {
                int ch = (int)ab[i];
                int nextCh = ab.Length > i + 1 ? (int)ab[i + 1] : -1;
                arrayList.AddRange(Priteza.Framework.Barcode.GenCode128.Code128Code.CodesForChar(ch, nextCh, ref c));
            }
            // The checksum is the start value plus each later value multiplied by its position,
            // mod 103. For example, 104 + 1×17 + 2×18 = 157, and 157 % 103 = 54.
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

        private Priteza.Framework.Barcode.GenCode128.CodeSet GetBestStartSet(Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed first, Priteza.Framework.Barcode.GenCode128.Code128Code.CodeSetAllowed second)
        {
            // Each of the first two characters adds 1 if it needs CodeA and subtracts 1 if it
            // needs CodeB. A score of zero or less starts in CodeB.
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
}
namespace Priteza.Framework.Barcode.GenCode128
{
    /// <summary>
    /// Keeps only the text and builds a new image on every call.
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
