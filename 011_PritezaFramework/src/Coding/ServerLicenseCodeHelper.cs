/*
 * Public entry point for server activation checks. It reports any exception from
 * ServerActivationCode.Check, such as one caused by a null or malformed code, as false.
 */
using System;
using Priteza.Framework.Coding.Machine;

namespace Priteza.Framework.Coding
{
    public class ServerLicenseCodeHelper
    {
        public static bool CheckServerActivationCode(string serverActivationCode, ref int countLicense, ref string pritezaActivationCode)
        {
            try
            {
                return ServerActivationCode.Check(
                    serverActivationCode, ref countLicense, ref pritezaActivationCode);
            }
            catch (Exception)
            {
                // The activation code passed by ref may already have been changed before the
                // exception.
                return false;
            }
        }
    }
}
