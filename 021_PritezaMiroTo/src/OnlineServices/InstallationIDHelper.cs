using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Priteza.Framework.Settings;

namespace Priteza.MiroTo.OnlineServices
{
    /// <summary>
    /// The identifiers this installation reports to the online services: a GUID made on first use
    /// and kept in the all-users data folder, and its anonymous form (a SHA-1 hash of it) for the
    /// usage statistics.
    /// </summary>
    internal static class InstallationIDHelper
    {
        public static string GetInstallationID()
        {
            string path = Path.Combine(AllUsersDataPaths.GetDefaultAllUsersDataPath(), "InstallationID.txt");
            try
            {
                if (File.Exists(path))
                {
                    string id = File.ReadAllText(path).Trim();
                    if (Guid.TryParse(id, out _))
                        return id;
                }
                string newID = Guid.NewGuid().ToString();
                File.WriteAllText(path, newID);
                return newID;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string GetAnonimusInstallationID()
        {
            using (var sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(GetInstallationID()))).Replace("-", "");
        }
    }

    internal static class ArchitectureInfo
    {
        public static bool IsArm64()
        {
            return RuntimeInformation.OSArchitecture == Architecture.Arm64;
        }
    }

    /// <summary>The values of UserSettings.RenderingMode.</summary>
    internal enum RenderingModes
    {
        Standard = 0,
        Advanced = 1
    }
}
