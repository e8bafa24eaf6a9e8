/*
 * Checks a market-service activation code and extracts a license count from it, using the
 * inherited coding routines. The whole code is decoded first, and its first two hex digits set a
 * parameter for a second decoding step. The first character of that result drives the decoding of
 * an inner code. The inner code is then checked 8 characters at a time against a reversed, locally
 * derived string.
 */
using System;

namespace Priteza.Framework.Coding.SoftwareDongleCoding
{
    internal class MarketServiceCoder : aq.WaVrr
	{
		internal static bool CheckMarketServiceActivationCode(string serverActivationCode, ref int countLicense, ref string pritezaActivationCode) {
			// Rejects short codes before any Substring call runs on them.
			if (serverActivationCode.Length < 18) {
				return false;
			}
			string text = kau(serverActivationCode);
			int num = Convert.ToInt32(text.Substring(0, 2), 16);
			string text2 = kas(text.Substring(2), num);
			string text3 = text2.Substring(0, 1);
			string lastChar = text2.Substring(text2.Length - 1, 1);
			if (!CheckActivationCode(text2, text3, ref pritezaActivationCode)) {
				return false;
			}
			// The count is parsed as hex, with the last character first and the first character
			// second. For example, last '1' and first 'A' give 0x1A = 26.
			countLicense = Convert.ToInt32(lastChar + text3, 16);
			return true;
		}

		private static bool CheckActivationCode(string shdwActivationCode, string shdw1, ref string pritezaActivationCode) {
			if (pritezaActivationCode == null) {
				throw new ArgumentNullException("activationCode");
			}
			// Takes 16 characters after the first one, or 18 when the decoded code is longer than
			// 18 characters.
			int length = 16;
			if (shdwActivationCode.Length > 18) {
				length = 18;
			}
			int num = Convert.ToInt32(shdw1, 16);
			string text = shdwActivationCode.Substring(1, length);
			text = kau(text);
			text = kas(text, num);
			// The ref output is set before validation, so callers receive the decoded inner code
			// even when a later check fails.
			pritezaActivationCode = text;
			if (string.IsNullOrEmpty(pritezaActivationCode)) {
				return false;
			}
			if (!kam(pritezaActivationCode)) {
				return false;
			}
			char[] array = kak().ToCharArray();
			Array.Reverse(array);
			string text2 = new string(array);
			for (int i = 0; i < pritezaActivationCode.Length; i += 8) {
				if (Transform1(pritezaActivationCode.Substring(i, 8)) != text2.Substring(i, 8)) {
					return false;
				}
			}
			return true;
		}
    }
}

namespace Priteza.Framework.Coding.SoftwareDongleCoding
{
    public class MarketServiceCoderHelper
    {
        public static bool CheckMarketServiceActivationCode(string serverActivationCode)
        {
            int countLicense = 0;
            // Starts from an empty string because a null value makes CheckActivationCode throw.
            // Unlike the overload below, this one lets exceptions from decoding reach the caller.
            string pritezaActivationCode = string.Empty;
            return MarketServiceCoder.CheckMarketServiceActivationCode(serverActivationCode, ref countLicense, ref pritezaActivationCode);
        }

        public static bool
            CheckMarketServiceActivationCode(string serverActivationCode, ref int countLicense,
                ref string pritezaActivationCode)
        {
            try
            {
                return MarketServiceCoder.CheckMarketServiceActivationCode(serverActivationCode, ref countLicense,
                    ref pritezaActivationCode);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
