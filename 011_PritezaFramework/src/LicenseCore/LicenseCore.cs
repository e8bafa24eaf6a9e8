using System;
using System.Globalization;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Priteza.Framework.AddOn;
using Priteza.Framework.Coding;

// Stand-in for the licence core, which is not part of this build. It tells the machine by an id
// made from its name and reads hidden texts; every licence operation refuses: no activation,
// trial or bundle code is valid, and no code, password or credential is made or read back.
namespace LicenseCore
{
    internal static class Coder
    {
        /// <summary>
        /// The id of this machine: 16 hex digits of a hash of its name.
        /// </summary>
        public static string GetHardwareID()
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName.ToUpperInvariant()));
                StringBuilder id = new StringBuilder();
                for (int i = 0; i < 8; i++)
                {
                    id.Append(hash[i].ToString("X2", CultureInfo.InvariantCulture));
                }
                return id.ToString();
            }
        }

        public static string GetHardwareID2()
        {
            throw Refused();
        }

        public static string GetHardwareID(string hardwareID2)
        {
            throw Refused();
        }

        public static string GetDongleSerealNumberFromHID2(string hardwareID2)
        {
            throw Refused();
        }

        public static string GenerateHardwareIDLong(string hardwareID, int dongleSN)
        {
            throw Refused();
        }

        /// <summary>
        /// Reads a text hidden as "*...*", whose characters are swapped in pairs.
        /// </summary>
        public static string UnhideString(string text)
        {
            return aq.WaVrr.UnhideString(text);
        }

        public static string HideString(string text)
        {
            throw Refused();
        }

        public static string HideString2(string text)
        {
            throw Refused();
        }

        public static string UnHideString2(string text)
        {
            throw Refused();
        }

        public static bool IsCodeTrial(string code)
        {
            return false;
        }

        public static bool CheckActivationCode(string code, bool mainApplication)
        {
            return false;
        }

        public static bool CheckActivationCode(AddOnInfo addOn)
        {
            return false;
        }

        public static bool IsBundleActivationCodesOk()
        {
            return false;
        }

        public static bool CheckTrialCode(string code)
        {
            return false;
        }

        public static void GetTrialInfo(string trialCode, int key, out int remainDays, out int runCount, out DateTime startTime, out bool readOnTrial, out int remainTrialOfflineDays)
        {
            throw Refused();
        }

        public static void DecodeCode(string code, uint addOnId, ref int type, ref DateTime expirationDate) { throw Refused(); }

        public static string EncryptToString(string text)
        {
            throw Refused();
        }

        public static string DecryptString(string encrypted)
        {
            throw Refused();
        }

        public static NetworkCredential CreateNetworkCredential(string credentials)
        {
            throw Refused();
        }

        internal static Exception Refused()
        {
            return new NotSupportedException("Licence codes cannot be read or made in this build.");
        }
    }

    internal static class UniqueHardwareID
    {
        public static string Value()
        {
            return Coder.GetHardwareID();
        }

        public static void GetValueInSepareteThread()
        {
        }

        public static string GetDescription()
        {
            return Environment.MachineName;
        }
    }

    internal class LicenseInformation
    {
        private static readonly LicenseInformation instance = new LicenseInformation();

        public static LicenseInformation Instance
        {
            get { return instance; }
        }

        public bool RecentlyReceivedMainCode { get; set; }

        /// <summary>
        /// No trial runs: there is none to report.
        /// </summary>
        public TrialInfo MainAppInfo { get; set; } = new TrialInfo("Main", 0, 0, false, string.Empty, true);

        public static bool IsMainAppTrial()
        {
            return false;
        }

        /// <summary>
        /// True when the computer's maker or model names a virtual machine, e.g. "VMware" or
        /// "Virtual Machine"; false when that cannot be read.
        /// </summary>
        public static bool IsVirtualMachine(out string name)
        {
            name = string.Empty;
            try
            {
                using (var searcher = new ManagementObjectSearcher("select Manufacturer, Model from Win32_ComputerSystem"))
                {
                    foreach (ManagementObject item in searcher.Get())
                    {
                        string description = (item["Manufacturer"] as string ?? string.Empty) + " " + (item["Model"] as string ?? string.Empty);
                        foreach (string marker in new[] { "VMware", "VirtualBox", "Virtual Machine", "KVM", "QEMU", "Xen" })
                        {
                            if (description.IndexOf(marker, StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                name = description.Trim();
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
