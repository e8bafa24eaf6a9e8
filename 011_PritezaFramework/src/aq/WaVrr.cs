using System;

namespace aq
{
    /// <summary>
    /// Stand-in for the licence code coder, which is not part of this build. Hidden texts are
    /// read back; every licence code operation refuses: no code is taken for a trial or a valid
    /// code, and no code is made or unpacked.
    /// </summary>
    public class WaVrr
    {
        protected WaVrr()
        {
        }

        /// <summary>
        /// Reads a text hidden as "*...*", whose characters are swapped in pairs; any other text is
        /// returned as it is.
        /// </summary>
        public static string UnhideString(string text)
        {
            if (text == null || text.Length < 2 || text[0] != '*' || text[text.Length - 1] != '*')
            {
                return text;
            }
            char[] chars = text.Substring(1, text.Length - 2).ToCharArray();
            for (int i = 0; i + 1 < chars.Length; i += 2)
            {
                char c = chars[i];
                chars[i] = chars[i + 1];
                chars[i + 1] = c;
            }
            return new string(chars);
        }

        public static bool IsCodeTrial(string code)
        {
            return false;
        }

        public static void kax(string trialCode, int key, out int countTrialDays, out int runNumber, out DateTime expirationDay, out bool offlineTrial, out int countTrialOfflineDays)
        {
            throw Refused();
        }

        public static string GetHardwareID()
        {
            throw Refused();
        }

        protected static string GetHardwareID(string hardwareID)
        {
            throw Refused();
        }

        protected static string UnpackHardwareID(string hardwareID)
        {
            throw Refused();
        }

        protected static string kau(string text)
        {
            throw Refused();
        }

        protected static string kak()
        {
            throw Refused();
        }

        protected static string kas(string text, int key)
        {
            throw Refused();
        }

        protected static bool kam(string code)
        {
            return false;
        }

        protected static string Transform1(string text)
        {
            throw Refused();
        }

        protected static string Transform2(string text)
        {
            throw Refused();
        }

        private static Exception Refused()
        {
            return new NotSupportedException("Licence codes cannot be read or made in this build.");
        }
    }
}
