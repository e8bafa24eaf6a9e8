/*
 * Computes a 32-bit FNV-1a hash over a string's UTF-16 code units, with wraparound multiplication;
 * a null string hashes to 0.
 */
using System.Runtime.CompilerServices;
using System.Xml.Schema;

internal sealed class FnvHasher
{
    internal static uint ComputeHash(string text)
    {
        uint result = 0u;
        if (text != null)
        {
            result = 2166136261u;
            for (int num = 0; num < text.Length; num++)
            {
                result = (uint)(((int)text[num] ^ (int)result) * 16777619);
            }
        }
        return result;
    }
}
