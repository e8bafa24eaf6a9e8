/*
 * Writes per-user Internet Explorer feature-control values for the running executable, which the
 * WebBrowser control reads by process name. SetRegistryValuesForWebBrowser works out the
 * executable's file name and sets three features. Each call creates the feature key under
 * HKEY_CURRENT_USER if it is missing and writes the value when it is absent or different. Any
 * failure is swallowed, and the settings are then left as they were.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

using static Priteza.Framework.Get;

namespace Priteza.MiroTo.OnlineServices
{
    public class WebBrowserSettingsHelper
    {

        private const string REG_PATH = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\";

        public static void SetRegistryValuesForWebBrowser()
        {
            
            Process pCurrent = Process.GetCurrentProcess();
            String app = pCurrent.MainModule.FileName;
            String[] appArr = app.Split('\\');
            // Keeps only the last path segment; for example, "C:\Apps\Tool.exe" gives "Tool.exe".
            String finalApp = appArr[appArr.Length - 1];

            SetWBRegistryValue("FEATURE_96DPI_PIXEL", finalApp, 1);
            SetWBRegistryValue("FEATURE_BROWSER_EMULATION", finalApp, 0);
            SetWBRegistryValue("FEATURE_GPU_RENDERING", finalApp, 1);
        }


        private static void SetWBRegistryValue(string regKey, string appName, object value)
        {
            try
            {
                RegistryKey Key;
                Key = Registry.CurrentUser.OpenSubKey(REG_PATH + regKey, true);

                // If the path is not correct or
                // If user't have priviledges to access registry
                if (Key == null)
                {
                    // If FeatureControl itself is missing, this returns null and the next line
                    // throws; the catch below absorbs that.
                    Key = Registry.CurrentUser.OpenSubKey(REG_PATH,true);
                    Key.CreateSubKey(regKey);
                    Key.Close();
                    Key = Registry.CurrentUser.OpenSubKey(REG_PATH + regKey, true);
                }

                if (Key.GetValue(appName) == null)
                {
                    Key.SetValue(appName, value);
                    Key.Close();
                }

                // Compared as strings, so a stored DWORD 1 matches the int 1 and is not rewritten.
                if (Key.GetValue(appName).ToString() != value.ToString())
                {
                    Key.SetValue(appName, value);
                    Key.Close();
                } 
                
               
            }
            catch (Exception)
            {

            }
        }

    }
}
