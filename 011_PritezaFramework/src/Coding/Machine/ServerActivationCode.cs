/*
 * Validates a hexadecimal server activation code and, on success, extracts the activation string
 * and license count. Check unscrambles the input through alternating StringRotateRight and
 * BinhexByAscii steps and compares a two-character check value. It then passes the remainder to
 * BaseByMd5Check, whose Md5Check result decides the outcome. Malformed input makes Substring or
 * Convert throw rather than return false; ServerLicenseCodeHelper turns those exceptions into
 * false.
 */
using System;

namespace Priteza.Framework.Coding.Machine
{
    class ServerActivationCode : Crypto
    {
        /// <summary>
        /// This function compares server code, if it's correct and matched returns true else false
        /// </summary>
        /// <param name="hexServerCode">hex format server code</param>
        /// <returns>if it is correct server code returns true else false</returns>
        internal static bool Check(string hexServerCode,ref int countlicense, ref string activationCode)
        {
            // Inputs shorter than 23 characters are rejected before any Substring on the raw
            // input.
            if (hexServerCode.Length < 23)
            {
                return false;
            }

            string pritezaActivationCode;
            pritezaActivationCode = ServerActivationCode.StringRotateRight(hexServerCode, 25);

            pritezaActivationCode = BinhexByAscii(pritezaActivationCode);

            string hexCheckSumMd5;
            // Both values start at index 21. The first two characters there are the check digits
            // compared below, and the whole tail is later parsed as the license count.
            hexCheckSumMd5 = pritezaActivationCode.Substring(21, 2);
            string hexCheckSum = pritezaActivationCode.Substring(21);

            pritezaActivationCode = pritezaActivationCode.Substring(0, 21);
            pritezaActivationCode = ServerActivationCode.StringRotateRight(pritezaActivationCode, 16);

            int nBase;
            // The first hex digit sets the next rotation amount, and 12 is used when it is 0. A
            // non-hex character throws FormatException.
            nBase = Convert.ToInt32(pritezaActivationCode.Substring(0, 1), 16);
            
            if (nBase!=0)
            {
                pritezaActivationCode = ServerActivationCode.StringRotateRight(pritezaActivationCode, nBase);
            }
            else
                pritezaActivationCode = ServerActivationCode.StringRotateRight(pritezaActivationCode, 12);

            // Drops that leading digit before the second BinhexByAscii pass.
            pritezaActivationCode = pritezaActivationCode.Substring(1, pritezaActivationCode.Length - 1);

            pritezaActivationCode = BinhexByAscii(pritezaActivationCode);

            // first 2 digits is checksum8 that is located to font of string
            int nCheckSum;
            // These two hex digits give the rotation applied to the rest of the string.
            nCheckSum = Convert.ToInt32(pritezaActivationCode.Substring(0, 2), 16);

            pritezaActivationCode = pritezaActivationCode.Substring(2);

            string strCheckSum;
            strCheckSum = ServerActivationCode.StringRotateRight(pritezaActivationCode, nCheckSum);
            string md5value = strCheckSum.Substring(0, 1);

            // Md5 value must be equal to last two digits
            if ((strCheckSum.Substring(strCheckSum.Length - 1, 1) + md5value).ToUpper() != hexCheckSumMd5.ToUpper())
            {
                return false;
            }

            // BaseByMd5Check assigns activationCode before Md5Check runs, so callers see it
            // changed even when Check returns false.
            if (!BaseByMd5Check(strCheckSum, md5value, ref activationCode))
            {
                return false;
            }

            // countlicense is written only on success. A tail too long for an int throws
            // OverflowException.
            countlicense = Convert.ToInt32(hexCheckSum,16);

            return true;
        }

        private static bool BaseByMd5Check(string strCheckSum, string md5, ref string strResult)
        {
            int len = 16;

            // Takes 16 characters after the first, or 18 when the string is longer than 18. A
            // string of 16 characters or fewer throws in Substring.
            if (strCheckSum.Length > 18)
            {
                len = 18;
            }

            int nBase;
            // md5 value is between 1 and 9 ,a,b,c,d,e,f   
            nBase =  Convert.ToInt32(md5,16);            
            strCheckSum = strCheckSum.Substring(1, len);
            strCheckSum = BinhexByAscii(strCheckSum);
            strCheckSum = ServerActivationCode.StringRotateRight(strCheckSum, nBase);
            strResult = strCheckSum;

            return Md5Check(strCheckSum, false);
        }
    }
}
