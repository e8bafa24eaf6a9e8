// Part of the stand-ins for CadLib (WW.Cad) and ACadSharp: reads an ASCII DXF file as its
// sequence of (group code, value) pairs. Both stand-in projects compile this file (internal).
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace DxfStandIn
{
    internal sealed class DxfGroupReader
    {
        private readonly string[] lines;
        private int position;
        private bool pushedBack;

        private DxfGroupReader(string[] lines)
        {
            this.lines = lines;
        }

        public int Code { get; private set; }
        public string Value { get; private set; }

        public double Double => double.Parse(Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        public int Int => (int)double.Parse(Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        public string Text => DecodeUnicode(Value.Trim());

        /// <summary>
        /// Opens an ASCII DXF file. Text is decoded as UTF-8 from AutoCAD 2007 (AC1021) on, else
        /// in the code page the header names ($DWGCODEPAGE); \U+XXXX escapes are decoded by Text.
        /// </summary>
        public static DxfGroupReader Open(string fileName)
        {
            byte[] bytes = File.ReadAllBytes(fileName);
            const string binarySentinel = "AutoCAD Binary DXF";
            if (bytes.Length >= binarySentinel.Length && Encoding.ASCII.GetString(bytes, 0, binarySentinel.Length) == binarySentinel)
                throw new NotSupportedException("Binary DXF is not supported: " + fileName);

            string latin = Encoding.GetEncoding(28591).GetString(bytes);
            Encoding encoding = ChooseEncoding(latin);
            string text = encoding.GetString(bytes);
            if (text.Length > 0 && text[0] == '\uFEFF')
                text = text.Substring(1);
            return new DxfGroupReader(text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'));
        }

        private static Encoding ChooseEncoding(string latinText)
        {
            string version = HeaderValue(latinText, "$ACADVER");
            if (version != null && string.CompareOrdinal(version, "AC1021") >= 0)
                return new UTF8Encoding(false);
            string codePage = HeaderValue(latinText, "$DWGCODEPAGE");
            if (codePage != null && codePage.StartsWith("ANSI_", StringComparison.OrdinalIgnoreCase)
                && int.TryParse(codePage.Substring(5), out int number))
            {
                try
                {
                    return Encoding.GetEncoding(number);
                }
                catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException)
                {
                }
            }
            return Ansi1252();
        }

        private static Encoding Ansi1252()
        {
            try
            {
                return Encoding.GetEncoding(1252);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException)
            {
                return Encoding.GetEncoding(28591);
            }
        }

        /// <summary>Value of a header variable: the value line of the group that follows its name.</summary>
        private static string HeaderValue(string text, string variable)
        {
            int index = text.IndexOf("\n" + variable, StringComparison.Ordinal);
            if (index < 0)
                return null;
            string[] next = text.Substring(index + 1, Math.Min(200, text.Length - index - 1)).Replace("\r", "").Split('\n');
            return next.Length >= 3 ? next[2].Trim() : null;
        }

        /// <summary>Moves to the next group; false at the end of the file.</summary>
        public bool Next()
        {
            if (pushedBack)
            {
                pushedBack = false;
                return true;
            }
            while (position + 1 < lines.Length && lines[position].Trim().Length == 0)
                position++;
            if (position + 1 >= lines.Length)
                return false;
            if (!int.TryParse(lines[position].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int code))
                throw new InvalidDataException("Invalid DXF group code '" + lines[position].Trim() + "' at line " + (position + 1) + ".");
            Code = code;
            Value = lines[position + 1];
            position += 2;
            return true;
        }

        /// <summary>Makes the next call of Next return the current group again.</summary>
        public void PushBack()
        {
            pushedBack = true;
        }

        public bool Is(int code, string value)
        {
            return Code == code && string.Equals(Value.Trim(), value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Skips the groups up to the next group 0, which stays to be read.</summary>
        public void SkipToNextZero()
        {
            while (Next())
            {
                if (Code == 0)
                {
                    PushBack();
                    return;
                }
            }
        }

        public static string DecodeUnicode(string s)
        {
            int index = s.IndexOf("\\U+", StringComparison.OrdinalIgnoreCase);
            if (index < 0)
                return s;
            var sb = new StringBuilder();
            int i = 0;
            while (i < s.Length)
            {
                if (i + 7 <= s.Length && s[i] == '\\' && (s[i + 1] == 'U' || s[i + 1] == 'u') && s[i + 2] == '+'
                    && int.TryParse(s.Substring(i + 3, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int ch))
                {
                    sb.Append((char)ch);
                    i += 7;
                }
                else
                {
                    sb.Append(s[i]);
                    i++;
                }
            }
            return sb.ToString();
        }
    }
}
