using System;
using System.Text;

namespace Priteza.Datamodel.Drametro
{
    /// <summary>
    /// Defines an implementation of Encoder.
    /// </summary>
    internal class Encoder
    {
        private readonly string STR_ENCODER_PREFIX = "#OOV\n#";

        private Randomizer m_randomizer;

        /// <summary>
        /// Initializes a new instance of the Encoder class.
        /// </summary>
        /// <param name="nRandomizerBase">An integer value which represent the random number generator base value.</param>
        internal Encoder(int nRandomizerBase)
        {
            // The generator is reset before every Encode and Decode, so both walk the same
            // digit-offset sequence from the same seed.
            m_randomizer = new Randomizer(nRandomizerBase, 121, 123, 11900016);
        }

        /// <summary>
        /// Check if a string is encoded using the same algorithm like Encoder class.
        /// </summary>
        /// <param name="str">Provides a string value the need to be checked.</param>
        /// <returns>Returns true if the said string is encoded, otherwise the function return false.</returns>
        internal bool CheckIfEncoded(string str)
        {
            return str.StartsWith(STR_ENCODER_PREFIX);
        }

        /// <summary>
        /// Decodes a string in clear text depending on the implementation.
        /// </summary>
        /// <param name="stringEncoded">String to be decoded.</param>
        /// <returns>Returns a string containing clear text.</returns>
        internal string Decode(string stringEncoded)
        {
            // Text without the prefix is treated as plain and returned unchanged.
            if (!CheckIfEncoded(stringEncoded))
            {
                return stringEncoded;
            }

            // Reset the random number generator back to the initial state.
            m_randomizer.Reset();

            if (stringEncoded == "")
            {
                return "";
            }

            int nEncodedStringLength = stringEncoded.Length;
            StringBuilder encodedStringBuilder = new StringBuilder();

            for (int i = STR_ENCODER_PREFIX.Length; i < nEncodedStringLength; ++i)
            {
                char c = stringEncoded[i];

                // Encode writes each line break as newline plus '#'; the increment skips that '#'.
                // Line breaks do not consume a random value, so digit offsets stay in step with
                // Encode.
                if (c == '\n')
                {
                    encodedStringBuilder.Append('\n');
                    ++i;
                    continue;
                }

                if ('0' <= c && c <= '9')
                {
                    int nNumberPadding = m_randomizer.GetNextRandom() % 10;
                    // Undoes Encode's subtraction: with offset 7, an encoded '5' becomes (5 + 7) %
                    // 10 = 2.
                    c = (char)('0' + (c - '0' + nNumberPadding) % 10);
                }

                encodedStringBuilder.Append(c);
            }

            return encodedStringBuilder.ToString();
        }


        /// <summary>
        /// Encodes a string in a encripted format, depending on the implementation.
        /// </summary>
        /// <param name="stringToEncode">String to be encoded.</param>
        /// <returns>Returns a string containg encoded text.</returns>
        internal string Encode(string stringToEncode)
        {
            // Reset the random number generator back to the initial state.
            m_randomizer.Reset();

            // Empty input encodes to the bare prefix, which decodes back to an empty string.
            if (stringToEncode == "")
            {
                return STR_ENCODER_PREFIX;
            }

            if (CheckIfEncoded(stringToEncode))
            {
                return stringToEncode;
            }

            int nLengthString = stringToEncode.Length;
            StringBuilder encodedStringBuilder = new StringBuilder();
            encodedStringBuilder.Append(STR_ENCODER_PREFIX);

            for (int i = 0; i < nLengthString; ++i)
            {
                char c = stringToEncode[i];

                if ('0' <= c && c <= '9')
                {
                    int nNumberPadding = m_randomizer.GetNextRandom() % 10;
                    // Digits shift down by the offset with wraparound: '2' with offset 7 gives -5
                    // + 10 = 5, written as '5'.
                    int nSubstraction = c - '0' - nNumberPadding;

                    if (nSubstraction < 0)
                    {
                        nSubstraction = nSubstraction + 10;
                    }

                    c = (char)(nSubstraction + '0');
                }
                else if (c == '\r' || c == '\n')
                {
                    // Any run of CR and LF characters collapses into one newline followed by '#'.
                    encodedStringBuilder.Append("\n#");
                    do
                    {
                        c = stringToEncode[i];

                        switch (c)
                        {
                            case '\n':
                                break;
                            case '\r':
                                break;
                            default:
                                // The first non-break character is stepped back over so the outer
                                // loop reads it next.
                                --i;
                                break;
                        }
                    }
                    while ((c == '\n' || c == '\r') && (++i < nLengthString));

                    continue;
                }

                encodedStringBuilder.Append(c);
            }

            return encodedStringBuilder.ToString();
        }
    }
}
