/*
 * Builds activation-service codes from a hardware ID and checks them, using coding routines
 * inherited from aq.WaVrr. Generation turns a 16-character source into two encoded 8-character
 * halves. Checking decodes a code 8 characters at a time and compares each piece with the matching
 * slice of a locally derived string. The public helper turns any exception during checking into
 * false.
 */
using System;

namespace Priteza.Framework.Coding.SoftwareDongleCoding
{
    internal class ActivationServiceCoder : aq.WaVrr
	{
		public static string GetActivationServiceActivationCode(string hid) {
			hid = GetHardwareID(hid);
			string text = UnpackHardwareID(hid);
			text = kau(text);
			// The source must hold at least 16 characters or Substring throws; anything past 16 is
			// ignored.
			return Transform2(text.Substring(0, 8)) + Transform2(text.Substring(8, 8));
		}

		public static bool CheckActivationServiceActivationCode(string activationCode) {
			string s = kak();
			s = kau(s);
			// If the code's length is not a multiple of 8, or it is longer than s, Substring
			// throws, and the helper reports that as false.
			for (int i = 0; i < activationCode.Length; i += 8) {
				if (Transform1(activationCode.Substring(i, 8)) != s.Substring(i, 8)) {
					return false;
				}
			}
			return true;
		}
    }
}

namespace Priteza.Framework.Coding.SoftwareDongleCoding
{
    public class ActivationServiceCoderHelperHelper
    {
        public static bool CheckActivationServiceActivationCode(string activationCode)
        {
            try
            {
                return ActivationServiceCoder.CheckActivationServiceActivationCode(activationCode);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string GetActivationServiceActivationCode(string hid)
        {
            return ActivationServiceCoder.GetActivationServiceActivationCode(hid);
        }
    }
}
