/*
 * Holds one process-wide set of connection settings for the PriteZaConnector SOAP service and runs
 * the two upload calls with them. The settings file is read only once, in the private constructor,
 * the first time Instance is read. Later edits to the file never reach the existing instance.
 */
using System;
using System.Net;
using System.IO;
using static Priteza.Framework.Get;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;

namespace Priteza.Web.Services.Helper
{
    public class BraverexServiceManager
    {
        /// <summary>
        /// Created lazily by Instance and then kept for the rest of the process.
        /// </summary>
        private static BraverexServiceManager s_Instance;

        private BraverexServiceManager()
        {
            LoadSettings();
        }
        
        private string Url
        {
            get;
            set;
        }

        private NetworkCredential NetworkCredential
        {
            get;
            set;
        }

        public static BraverexServiceManager Instance
        {
            get
            {
                if(s_Instance == null)
                {
                    s_Instance = new BraverexServiceManager();
                }

                return s_Instance;
            }
        }

        public bool UploadDesignProjectItems(string xml)
        {
            PriteZaConnector vs = new PriteZaConnector(Url);
            // PreAuthenticate sends the credential with the first request instead of waiting for
            // an authentication challenge. UseDefaultCredentials is off so the stored login is
            // used rather than the process identity.
            vs.PreAuthenticate = true;
            vs.UseDefaultCredentials = false;
            vs.Credentials = this.NetworkCredential;

            return vs.UploadDesignProjectItems(xml);
        }

        public bool UploadFullDesignProject(string data)
        {
            PriteZaConnector vs = new PriteZaConnector(Url);
            vs.PreAuthenticate = true;
            vs.UseDefaultCredentials = false;
            vs.Credentials = this.NetworkCredential;

            return vs.UploadFullDesignProject(data);
        }

        private void LoadSettings()
        {
            string configFile = PritezaSettings.UserDataPath + @"\" + "braverex.dat";

            try
            {
                if (File.Exists(configFile))
                {
                    string[] fileLines = File.ReadAllLines(configFile);
                    // The file's first three lines are taken as url, login and encrypted password.
                    // With fewer lines, or with no file, Url and NetworkCredential stay null.
                    if (fileLines.Length >= 3)
                    {
                        Url = fileLines[0];
                        string login = fileLines[1];
                        string password = StringCoderHelper.DecryptString(fileLines[2]);
                        NetworkCredential = new NetworkCredential(login, password);
                    }
                }
            }
            catch (Exception ex)
            {
                // A read or decrypt failure is reported and swallowed, so construction still
                // completes and keeps any setting assigned before the failure.
                ErrorManager.Report("BraverexServiceManager::LoadSettings", ex);
            }
        }
    }
}
