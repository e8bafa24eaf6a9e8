using System;

namespace Priteza.Framework.Coding.Machine
{
    /// <summary>
    /// Stand-in for the string primitives of the licence coder, which is not part of this build.
    /// Text is rotated as asked; unpacking a code is refused and no code passes the checksum
    /// check, so every server activation code is rejected.
    /// </summary>
    internal class Crypto
    {
        /// <summary>
        /// Moves the last count characters to the front: "abcdef" rotated by 2 is "efabcd".
        /// </summary>
        protected static string StringRotateRight(string text, int count)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            int shift = ((count % text.Length) + text.Length) % text.Length;
            return text.Substring(text.Length - shift) + text.Substring(0, text.Length - shift);
        }

        protected static string BinhexByAscii(string text)
        {
            throw new NotSupportedException("Licence codes cannot be read in this build.");
        }

        protected static bool Md5Check(string text, bool strict)
        {
            return false;
        }
    }
}
