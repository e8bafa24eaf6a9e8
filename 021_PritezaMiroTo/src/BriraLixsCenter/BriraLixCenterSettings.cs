/*
 * Holds the endpoints, portal page URLs and render size for the planning and document services,
 * loaded from a JSON file in the user data folder. Endpoint getters add a fixed path segment to
 * the base URLs, and the render size falls back to 1920x1080 when it is unset. Both
 * AddAuthorizationTokenToRequest overloads put a Bearer header on a request, using the token held
 * by DalvazaAccessTokensHolder at the moment of the call. The static registry helpers read values
 * under the product's HKLM key; they swallow any exception and return false or null.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Http;
using Priteza.Framework;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.BriraLixsCenter
{
    /// <summary>
    /// Endpoint and portal settings read from BriraLixsCenter.json in the user data folder;
    /// when that file is absent the defaults are written to it once.
    /// </summary>
    public class BriraLixCenterSettings
    {
        public string ApiPlanningsUrl { get; set; }
        public string ApiDocumentsUrl { get; set; }
        public string TokenServiceUrl { get; set; }
        /// <summary>
        /// The default file never sets this, so it stays 0 unless the JSON supplies it;
        /// DocumentsUploadMethod likewise stays null.
        /// </summary>
        public int OAuth2RedirectUrlPort { get; set; }
        public string DocumentsUploadMethod { get; set; }

        public string BC_Anfrage_Suchen_Url { get; set; }
        public string BC_Anfrage_Erstellen_Url { get; set; }
        public string BC_Anfrage_Details_Url { get; set; }
        public string BC_Planung_Details_Url { get; set; }

        public Size RenderResolution { get; set; }

        /// <summary>
        /// Joins the base URL and "plannings" with exactly one slash: "…/api/v1/" gives
        /// "…/api/v1/plannings" and "…/api/v1" gives "…/api/v1/plannings". A null base concatenates
        /// as empty and yields "/plannings".
        /// </summary>
        public string GetPlanningsEndPoint() 
        {
            var url = this.ApiPlanningsUrl;
            if(url != null && url.EndsWith("/"))
                url += "plannings";
            else
                url += "/plannings";
            return url; 
        }
        /// <summary>
        /// Same joining rule as GetPlanningsEndPoint, but with the "documents" segment.
        /// </summary>
        public string GetDocumentsEndPoint() 
        {
            var url = this.ApiDocumentsUrl;
            if (url != null && url.EndsWith("/"))
                url += "documents";
            else
                url += "/documents";
            return url;
        }

        public Size GetRenderResolution()
        {
            // IsEmpty holds only when width and height are both 0, as after loading JSON that
            // lacks RenderResolution. A partial value such as 0x1080 is returned unchanged.
            if (this.RenderResolution.IsEmpty)
                return new Size(1920, 1080);
            return this.RenderResolution;
        }

        public void AddAuthorizationTokenToRequest(WebClient client) 
        {
            // The token is read on each call, so a token refreshed in the holder applies to
            // requests built later.
            client.Headers.Add("Authorization", "Bearer " + DalvazaAccessTokensHolder.Instance.Access_Token);
        }
        public void AddAuthorizationTokenToRequest(HttpRequestMessage requestMessage)
        {
            // Assigning the property replaces any Authorization header already set on this
            // message.
            requestMessage.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", DalvazaAccessTokensHolder.Instance.Access_Token);
        }
        
        /// <summary>
        /// getAccessTokenFromRegistry is not read here; the token comes from
        /// DalvazaAccessTokensHolder when a request is built.
        /// </summary>
        public static BriraLixCenterSettings LoadBeratungCenterSettings(bool getAccessTokenFromRegistry = true)
        {
            var filePath = PritezaSettings.UserDataPath + "\\BriraLixsCenter.json";
            BriraLixCenterSettings settings = null;
            if (File.Exists(filePath))
            {
                var content = File.ReadAllText(filePath);
                // Properties missing from the JSON keep their CLR defaults (null, 0, empty Size),
                // which is why GetRenderResolution has its own fallback.
                settings = JsonConvert.DeserializeObject<BriraLixCenterSettings>(content);
            }
            else // default values ..

            {
                settings = new BriraLixCenterSettings();
                settings.ApiPlanningsUrl = "https://planning.example/materialliste/api/v1/";
                settings.ApiDocumentsUrl = "https://planning.example/dokumente/api/v1/";
                settings.TokenServiceUrl = "https://login.example/auth/realms/SRT/protocol/openid-connect/";
                settings.BC_Anfrage_Suchen_Url = "https://planning.example/materialliste/expert/weiterleitung/anfrage-suchen";
                settings.BC_Anfrage_Erstellen_Url = "https://planning.example/materialliste/expert/weiterleitung/anfrage-erstellen";
                settings.BC_Anfrage_Details_Url = "https://planning.example/materialliste/expert/weiterleitung/anfrage-details/";
                settings.BC_Planung_Details_Url = "https://planning.example/materialliste/expert/weiterleitung/planung-details/";
                settings.RenderResolution = new Size(1920, 1080);

                // Once the file is written, later loads read it instead of rebuilding the
                // defaults, so edits to the file take effect on the next load.
                var content = JsonConvert.SerializeObject(settings, Formatting.Indented);
                File.WriteAllText(filePath, content);
            }
            return settings;
        }
        /// <summary>
        /// Returns true only for a string value equal to "true" in any letter case. A non-string
        /// value, such as a DWORD 1, fails the 'as string' cast and yields false, as does any
        /// exception.
        /// </summary>
        public static bool CanUseLegacyB3()
        {
            bool canUse = false;
            try
            {
                var mainRegistryKey = getRegistryKey();
                if (mainRegistryKey != null)
                {
                    var strValue = mainRegistryKey.GetValue("DalvazaLegacyB3") as string;
                    if(strValue != null && strValue.ToLower() == "true")
                    {
                        canUse = true;
                    }
                }
            }
            catch 
            { }

            return canUse;
        }
        public static string GetAuthorizationTokenFromRegistry() 
        {
            string authorizationToken = null;
            try
            {
                var mainRegistryKey = getRegistryKey();
                if (mainRegistryKey != null)
                {
                    // A missing value, or a value that is not a string, yields null.
                    authorizationToken = mainRegistryKey.GetValue("Authorization-Token") as string;
                }
            }
            catch 
            { }

            return authorizationToken;
        }

        /// <summary>
        /// Opens HKLM\Software\PriteZa\&lt;product key&gt; read-only; returns null if any level is
        /// missing.
        /// </summary>
        private static RegistryKey getRegistryKey() 
        {
            // Find within Software
            var software = Registry.LocalMachine.OpenSubKey("Software");
            if (software == null) return null;

            // Find within PriteZa
            var priteza = software.OpenSubKey("PriteZa");
            if (priteza != null)
            {
                var productInfo = ProductVersionInfo.RegistryProductKey;
                var productKey  = priteza.OpenSubKey(productInfo, false);
                return productKey;
            }

            return null;
        }
    }
}
