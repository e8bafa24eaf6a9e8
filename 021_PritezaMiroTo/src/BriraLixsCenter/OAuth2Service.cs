/*
 * Signs a user in to a token service with the OAuth 2.0 authorization-code flow and PKCE, using
 * the system browser and a loopback HTTP listener, and keeps the resulting tokens in a
 * process-wide holder; it also supplies a thumbnail item for the project browser. Autorize is the
 * entry point: based on what the holder already contains and when those tokens expire, it runs
 * SignIn, runs RefreshToken, or does nothing. SignIn opens the browser, waits for one redirect on
 * the listener, checks it, and passes the code to PerformCodeExchange, which writes the tokens
 * into DalvazaAccessTokensHolder.Instance. Both flows return null on success and an error message
 * otherwise, so callers test the result for null.
 */
using CefSharp;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.MiroTo;

namespace Priteza.MiroTo.BriraLixsCenter
{
    /// <summary>
    /// Project-browser thumbnail item that renders panoramas as previews and falls back to skin
    /// placeholder images when no image can be produced.
    /// </summary>
    public class ImageListViewItemProjectMediaDalvaza : Priteza.MiroTo.ProjectBrowser.ImageListViewItemProjectMedia
    {
        public ImageListViewItemProjectMediaDalvaza(string text, string fileName)
            : base(text, fileName)
        {
            // The 160x160 size is passed through DpiCompensateHelper.CompensateDpi, and the result
            // is the size at which GetImage renders panorama previews.
            m_imgSize = DpiCompensateHelper.CompensateDpi(new Size(160, 160));
        }
        public override Image GetImage()
        {
            // The panorama check runs before the existence check, so a panorama that cannot be
            // opened or rendered yields the NothingFound image; any exception raised there is
            // swallowed.
            if (Priteza.MiroTo.ProjectBrowser.MediaDataProcessor.IsPanorama(ImageFileName))
            {
                try
                {
                    using (Priteza.Framework.Panorama.PanoramaFile panoFile = Priteza.Framework.Panorama.PanoramaFile.FromFile(ImageFileName))
                    {
                        return Priteza.MiroTo.ProjectBrowser.PanoramaImageGenerator.CreatePanoramaPreviewImage(panoFile, m_imgSize, true);
                    }
                }
                catch (Exception)
                {
                    return Priteza.Framework.Get.SkinManager.GetImageById("NothingFound.png");
                }
            }

            // A non-panorama file that does not exist gets the noImage placeholder, so only
            // existing files reach base.GetImage.
            if (File.Exists(ImageFileName) == false)
            {
                return Priteza.Framework.Get.SkinManager.GetImageById("Images\\noImage.png");
            }

            return base.GetImage();
        }
    }



    public class OAuth2Service:IDisposable
    {

        private BriraLixCenterSettings serviceSetting;
        /// <summary>
        /// Created by SignIn and kept in a field so that Dispose can stop it.
        /// </summary>
        HttpListener http;

        public OAuth2Service(BriraLixCenterSettings serviceSetting)
        {
            this.serviceSetting = serviceSetting;

        }

       
        /// <summary>
        /// An empty access token leads to SignIn. Otherwise, IsValidToken returns true for a token
        /// that expires within two minutes, so a refresh token near expiry forces a new SignIn, and
        /// if it is not near expiry, an access token near expiry is refreshed. When both have more
        /// than two minutes left, nothing happens and null is returned, the same value the two
        /// flows use for success.
        /// </summary>
        public async Task<string> Autorize(Form form)
        {
            if (string.IsNullOrEmpty(DalvazaAccessTokensHolder.Instance.Access_Token))
            {
                string result = await SignIn(form);
                return result;
            }
            else
            {
                if (IsValidToken(DalvazaAccessTokensHolder.Instance.Refresh_Token))
                {
                    string result = await SignIn(form);
                    return result;
                }
                else
                {
                    if (IsValidToken(DalvazaAccessTokensHolder.Instance.Access_Token))
                    {
                        string result = await RefreshToken(DalvazaAccessTokensHolder.Instance.Refresh_Token);
                        return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true when the token's expiry is earlier than now plus two minutes: a token valid
        /// until 12:01 UTC checked at 12:00 gives ValidTo &lt; 12:02, so the result is true.
        /// ReadJwtToken only parses the token; it does not check the signature.
        /// </summary>
        bool IsValidToken(string token)
        {
            var jwtHandler = new JwtSecurityTokenHandler();
            JwtSecurityToken jwtSecurityToken = jwtHandler.ReadJwtToken(token);
            var expiresDateTime = DateTime.Now.AddMinutes(2).ToUniversalTime();
            var timenøw = DateTime.UtcNow;
            bool isValid = jwtSecurityToken.ValidTo >= expiresDateTime;
            return !isValid;
         }


        private async Task<string> RefreshToken(string refreshToken)
        {
            // TokenServiceUrl is concatenated directly with "token", so the setting must already
            // end with the path separator.
            var tokenEndpoint = serviceSetting.TokenServiceUrl + "token";


            
            var httpClient = new HttpClient();

           var postContent =   new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("grant_type", "refresh_token"),
                    new KeyValuePair<string, string>("client_id", "priteza"),
                    new KeyValuePair<string, string>("refresh_token", refreshToken)
                });

            var tokenResponse = await httpClient.PostAsync(tokenEndpoint, postContent);
            
           
        

           // On failure the stored tokens are left as they were and a message is returned. On
           // success the ID and access tokens are replaced, and a field missing from the reply
           // becomes null. The refresh token is replaced only when the reply contains a new one.
           if(tokenResponse.IsSuccessStatusCode)
            {
                var token = await tokenResponse.Content.ReadAsStringAsync();
                JObject tokenObj = JObject.Parse(token);
                string id_token = tokenObj["id_token"]?.ToString();
                string access_token = tokenObj["access_token"]?.ToString();
                string refresh_token_response = tokenObj["refresh_token"]?.ToString();

                DalvazaAccessTokensHolder.Instance.ID_Token = id_token;
                DalvazaAccessTokensHolder.Instance.Access_Token = access_token;
                DalvazaAccessTokensHolder.Instance.Refresh_Token = refresh_token_response ?? DalvazaAccessTokensHolder.Instance.Refresh_Token;
                return null;
            }
            else
            {
                string result = string.Format("OAuth refresh token error");
                return result;
            }




        }

        /// <summary>
        /// Runs one interactive PKCE sign-in and returns null on success or a message describing
        /// the first failed check.
        /// </summary>
        private async Task<string> SignIn(Form form)
        {

            string result;
            // Creates a redirect URI using an available port on the loopback address.

            var state = RandomDataBase64url(32);
            // 32 random bytes encode to 43 base64url characters (44 base64 characters minus one
            // '=' pad), which is the minimum PKCE verifier length.
            var codeVerifier = RandomDataBase64url(32);
            // The challenge is the base64url SHA-256 of the verifier, which matches the S256
            // method named in the request; the verifier itself is sent only in the token exchange.
            var codeChallenge = Base64urlencodeNoPadding(Sha256(codeVerifier));

            int port = GetRandomUnusedPort();
            // A nonzero configured port overrides the random one, although the random port is
            // still probed first.
            if(serviceSetting.OAuth2RedirectUrlPort != 0)
                port = serviceSetting.OAuth2RedirectUrlPort;


            // The same string serves as the listener prefix and as redirect_uri in both requests;
            // HttpListener prefixes must end with '/', and the token service compares the two
            // values.
            string redirectURI = string.Format("http://{0}:{1}/oauth2redirect/partner/", "localhost", port);
            http = new HttpListener();
           
            http.Prefixes.Add(redirectURI);
            http.Start();

            // Creates the OpenID Connect authorization request.
            var authorizationEndpoint = serviceSetting.TokenServiceUrl + "auth";
            
            string authorizationRequest = string.Format("{0}?response_type=code&scope=openid&redirect_uri={1}&client_id={2}&state={3}&code_challenge={4}&code_challenge_method={5}", authorizationEndpoint, redirectURI, "priteza", state, codeChallenge, "S256");

            // Opens request in the browser.
            string responseString = GetHtmlPageUri();
            
            // Process.Start with a URL hands it to the shell, which opens it in the default
            // browser.
            Process.Start(authorizationRequest);
            // Waits for the OAuth authorization response.
            var context = await http.GetContextAsync();
            // Only the first request reaching the prefix is handled, and it receives the same HTML
            // page whether or not it carries an error.
            var response = context.Response;

            byte[] buffer = Encoding.UTF8.GetBytes(responseString);
            response.ContentLength64 = buffer.Length;
            var responseOutput = response.OutputStream;
            // This continuation is not awaited. After the page is written, it waits 200 ms, closes
            // the stream and stops the listener, so the listener shuts down from here and not from
            // SignIn's return path.
            Task responseTask = responseOutput.WriteAsync(buffer, 0, buffer.Length).ContinueWith((task) =>
            {
                //delay a little time to the user may read the error message
                Task.Delay(200).Wait();
                responseOutput.Close();
                http.Stop();

                System.Console.WriteLine("HTTP server stopped.");
            });
            var action = new Action(delegate ()
            {

                try
                {
                    //Let windows runtime (i.e. an application) put itself in the foreground again
                    //We have init it in the main thread
                    WindowHelper.SetForegroundWindow(Priteza.Framework.Get.EditionManager.CurrentEdtion.MainForm.Handle);
                }
                catch 
                { 
                }
            });
            // BeginInvoke queues the foreground call on the form's UI thread without waiting, and
            // any exception from that call is ignored.
            form.BeginInvoke(action);



            // Checks for errors.
            if (context.Request.QueryString.Get("error") != null)
            {
                // These checks run after the page has already been sent, so the browser never sees
                // the outcome.
                result = string.Format("OAuth authorization error: {0}.", context.Request.QueryString.Get("error"));
                return result;
            }
            if (context.Request.QueryString["code"] == null
                || context.Request.QueryString["state"] == null)
            {
                result = "Malformed authorization response. " + context.Request.QueryString;
                return result;
            }

            // extracts the code
            var code = context.Request.QueryString.Get("code");
            var incoming_state = context.Request.QueryString.Get("state");

            // Compares the receieved state to the expected value, to ensure that
            // this app made the request which resulted in authorization.
            if (incoming_state != state)
            {
                // A mismatched state stops the flow before the code is exchanged, so no tokens are
                // stored.
                result = string.Format("Received request with invalid state ({0})", incoming_state);
                return result;
            }
            output("Authorization code received.");

            // Trades the code for a id token, access token, new refresh token.
            await PerformCodeExchange(code, codeVerifier, redirectURI);

   
            // PerformCodeExchange does not look at the HTTP status, so a JSON reply without
            // access_token leaves the token null, and this check turns that into an error message.
            if (string.IsNullOrEmpty(DalvazaAccessTokensHolder.Instance.Access_Token))
            {
                result = string.Format("Received request with invalid state ({0})", "Access_Token");
                return result;
            }

            return null;
        }

        /// <summary>
        /// Unlike RefreshToken, this overwrites all three tokens unconditionally, so any field
        /// absent from the reply becomes null, including the refresh token.
        /// </summary>
        private async Task PerformCodeExchange(string code, string code_verifier, string redirectURI)
        {
            output("Exchanging code for tokens...");

            // builds the  request
            string tokenRequestURI = serviceSetting.TokenServiceUrl + "token";

            // sends the request
            var httpClient = new HttpClient();

           
            var postContent = new FormUrlEncodedContent(new[]
                 {
                    new KeyValuePair<string, string>("grant_type", "authorization_code"),
                    new KeyValuePair<string, string>("client_id", "priteza"),
                    new KeyValuePair<string, string>("code", code),
                    new KeyValuePair<string, string>("redirect_uri", redirectURI),
                    new KeyValuePair<string, string>("code_verifier", code_verifier)
              });


            var tokenResponse = await httpClient.PostAsync(tokenRequestURI, postContent);
               
            var token = await tokenResponse.Content.ReadAsStringAsync();
            JObject tokenObj =  JObject.Parse(token);  
            string id_token = tokenObj["id_token"]?.ToString();
            string access_token = tokenObj["access_token"]?.ToString();
            string refresh_token = tokenObj["refresh_token"]?.ToString();

            // sets the Priteza tokens that can be used in calls 
            // to OBIs API and Token Service
            DalvazaAccessTokensHolder.Instance.ID_Token = id_token;
            DalvazaAccessTokensHolder.Instance.Access_Token = access_token;
            DalvazaAccessTokensHolder.Instance.Refresh_Token = refresh_token;
          
        }

        /// <summary>
        /// Binding to port 0 makes the OS pick a free loopback port; the listener is stopped at
        /// once, so the port is known to be free only at the moment of the check.
        /// </summary>
        static public int GetRandomUnusedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// length counts random bytes, not output characters; 32 bytes give 43 characters.
        /// </summary>
        static public string RandomDataBase64url(uint length)
        {
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            byte[] bytes = new byte[length];
            rng.GetBytes(bytes);
            return Base64urlencodeNoPadding(bytes);
        }

        static public byte[] Sha256(string inputStirng)
        {
            // ASCII is enough here because every caller passes a base64url string.
            byte[] bytes = Encoding.ASCII.GetBytes(inputStirng);
            SHA256Managed sha256 = new SHA256Managed();
            return sha256.ComputeHash(bytes);
        }

        /// <summary>
        /// For example, bytes FB FF give base64 "+/8=", which becomes "-_8" after the replacements
        /// below.
        /// </summary>
        static public string Base64urlencodeNoPadding(byte[] buffer)
        {
            string base64 = Convert.ToBase64String(buffer);

            // Converts base64 to base64url.
            base64 = base64.Replace("+", "-");
            base64 = base64.Replace("/", "_");
            // Strips padding.
            base64 = base64.Replace("=", "");

            return base64;
        }

        private string GetHtmlPageUri()
        {
            // Inline page used when the embedded resource cannot be read.
            string responseString = string.Format("<html><head><meta http-equiv='refresh' content='20;url=https://dalvaza.de'></head><body><H1> <div style=\"padding:10px; margin:80px\"> <a href=\"visoftpremium://?redirect\"> Please return to the PriteZa Premium app. </a></div><H1></body></html>");
            try
            {
                
                // A missing resource returns a null stream, so the StreamReader constructor
                // throws; the empty catch then keeps the inline page.
                using (Stream manifestStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Priteza.MiroTo.Resources.DalvazaOpenIdConnectRedirectUri.html"))
                {

                    StreamReader myStreamReader = new StreamReader(manifestStream);
                    responseString = myStreamReader.ReadToEnd();

                }

            }
            catch
            {

            }
            return responseString;
        }
        
        public void output(string output)
        {
            System.Console.WriteLine(output);
        }

        /// <summary>
        /// Stops the listener if SignIn created one, for example while a redirect is still being
        /// awaited.
        /// </summary>
        public void Dispose()
        {
            if (http != null)
            {
                http.Stop();

            }
            
        }
    }
   



    
    /// <summary>
    /// Process-wide in-memory store for the three tokens, shared by Autorize, RefreshToken and
    /// PerformCodeExchange.
    /// </summary>
    internal class DalvazaAccessTokensHolder
    {
        private static DalvazaAccessTokensHolder instance;
        
        
        private DalvazaAccessTokensHolder()
        {
            LoadTokens();
        }

       
        public string ID_Token { get; set; }
        public string Access_Token { get; set; }
        public string Refresh_Token { get; set; }

        private void LoadTokens()
        {
        }

        public void SaveTokens()
        {
        }
       

        /// <summary>
        /// Created lazily on first access, so LoadTokens runs once, and every later access returns
        /// the same instance.
        /// </summary>
        public static  DalvazaAccessTokensHolder Instance
        {
            get 
            {
                if(instance == null)
                {
                    instance = new DalvazaAccessTokensHolder();
                }

                return instance;
            } 
        }

        

    }

}
