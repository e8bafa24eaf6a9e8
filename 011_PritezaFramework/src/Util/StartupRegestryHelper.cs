/*
 * Adds, removes and checks a named value under the current user's Run registry key, which holds
 * programs started at sign-in. Every method turns any exception, including a missing key or value,
 * into a false result.
 */
using System;
using Microsoft.Win32;

namespace Priteza.Framework.Util
{
    public class StartupRegestryHelper
    {
        public static bool RunOnStartup(string AppTitle, string AppPath)
        {
            try
            {
                // SetValue replaces any existing value with the same title.
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(
                    "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                rk.SetValue(AppTitle, AppPath);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        public static bool RemoveFromStartup(string AppTitle)
        {
            return RemoveFromStartup(AppTitle, null);
        }

        public static bool RemoveFromStartup(string AppTitle, string AppPath)
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(
                    "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);

                // With no path the value is deleted unconditionally; with a path it is deleted
                // only when the stored path matches it, ignoring case.
                if (AppPath == null)
                    rk.DeleteValue(AppTitle);
                else if (rk.GetValue(AppTitle).ToString().ToLower() == AppPath.ToLower())
                    rk.DeleteValue(AppTitle);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        public static bool IsInStartup(string AppTitle, string AppPath)
        {
            try
            {
                RegistryKey rk;
                rk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                // A missing value gives null here and so false; a present value counts only when
                // it equals AppPath, ignoring case.
                String argRes = rk.GetValue(AppTitle)?.ToString();
                if (argRes == null) return false;
                if (!argRes.ToLower().Equals(AppPath.ToLower())) return false;
                return true;
            }
            catch (Exception)
            { }
            return false;
        }
    }
}
