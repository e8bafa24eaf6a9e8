/*
 * Talks to a remote session service over HTTP. It builds versioned URLs from two base addresses
 * and uses them to fetch a session's timestamp, to fetch a full Session deserialized with
 * Json.NET, and to fetch or link the short codes that map to session ids. Each call creates its
 * own HttpClient. Non-success statuses are mapped to a ViConnectErrorCode, and any other failure
 * becomes a ViConnectException with UnhandledError. Session ids are fresh GUID strings, and a
 * session's QR image is built by QRBasketManager from a portal URL carrying the id. Static
 * properties hold the current session id, short code and an availability flag.
 */
using AS.Datamodel.Serialization;
using AS.Datamodel.Session;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Priteza.MiroTo.QrBasket
{
    public static class ViConnectManager
    {
        private const string ViConnectApiSessionBaseUrl = @"https://connect-api.example/session/";
        private const string ViConnectApiShortCodeBaseUrl = @"https://connect-api.example/code/";
        private const int ViConnectApiVersion = 1;

        public static System.Windows.Forms.Timer Timer;

        public static string ViConnectAPIUrl
        {
            get
            {
                return String.Format("{0}v{1}/", ViConnectApiSessionBaseUrl, ViConnectApiVersion);
            }
        }

        public static string ViConnectAPIShortCodeUrl
        {
            get
            {
                return String.Format("{0}v{1}/", ViConnectApiShortCodeBaseUrl, ViConnectApiVersion);
            }
        }
        /// <summary>
        /// Writes only a type's simple name with no assembly, and resolves names against every type
        /// in the assembly that defines Session.
        /// </summary>
        private class ViConnectKnowTypesBinder : ISerializationBinder
        {
            private readonly Type[] knownTypes;

            public ViConnectKnowTypesBinder()
            {
                // The type list is gathered per binder instance, and a new binder is created each
                // time SerializationSettings is read.
                knownTypes = typeof(Session).Assembly.GetTypes();
            }

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = serializedType.Name;
            }

            public Type BindToType(string assemblyName, string typeName)
            {
                // Returns null when no type has the name; SingleOrDefault throws if two types in
                // that assembly share it, and inside GetSession that becomes UnhandledError.
                return knownTypes.SingleOrDefault(a => a.Name == typeName);
            }
        }
        private class ViConnectSerializationSettingProvider
        {
            /// <summary>
            /// Builds new settings on every read, so each deserialization gets its own converters
            /// and binder.
            /// </summary>
            public JsonSerializerSettings SerializationSettings
            {
                get
                {
                    JsonSerializerSettings settings = new JsonSerializerSettings();
                    AddDefaultConverters(settings.Converters);
                    settings.SerializationBinder = GetBinder();
                    return settings;
                }
            }

            /// <summary>
            /// Adds the converters.
            /// </summary>
            /// <param name="converters">The converters.</param>
            public virtual void AddDefaultConverters(IList<JsonConverter> converters)
            {
                converters.Add(new ItemSerializationConverter(false));
                converters.Add(new ItemDirectoryBindingSerializationConverter(false));
            }
        }

        /// <summary>
        /// Returns the ISerializationBinder.
        /// </summary>
        /// <returns></returns>
        private static ISerializationBinder GetBinder()
        {
            return new ViConnectKnowTypesBinder();
        }

        public static bool IsSessionAvailable { get; set; }
        /// <summary>
        /// Expects the body to be bare integer text: "1700000000" parses, while "abc" or a quoted
        /// "\"123\"" fails TryParse and raises UnhandledError.
        /// </summary>
        public static async Task<long> GetSessionTimestamp(string sessionId)
        {
            string requestUrl = ViConnectAPIUrl + sessionId + "/timestamp";

            try
            {
                using (var client = new HttpClient())
                {
                    HttpResponseMessage res = await client.GetAsync(requestUrl);

                    // A ViConnectException thrown inside the try fails the catch filter below, so
                    // it reaches the caller with its mapped code intact.
                    if (!res.IsSuccessStatusCode) throw new ViConnectException(GetViConnectErrorCode(res));
                    string resStr = await res.Content.ReadAsStringAsync();

                    long resLong;
                    if (!long.TryParse(resStr, out resLong)) throw new ViConnectException(ViConnectErrorCode.UnhandledError);

                    return resLong;
                }
            }
            catch (Exception ex) when (!(ex is ViConnectException))
            {
                // Network errors, timeouts and other exceptions are replaced by UnhandledError,
                // and the original exception is not attached.
                throw new ViConnectException(ViConnectErrorCode.UnhandledError);
            }
        }

        /// <summary>
        /// Gets a session from the ViConnect API
        /// </summary>
        /// <param name="sessionId">The id of the session, which should be loaded</param>
        /// <exception cref="ViConnectException">If the request fails or the specified sessionId does not exist.</exception>
        public static async Task<Session> GetSession(string sessionId, string customerId)
        {
            string requestUrl = ViConnectAPIUrl + sessionId;

            try
            {
                using (var client = new HttpClient())
                {
                    // These headers are set on this request's client only; the other calls here
                    // send no identifying headers.
                    client.DefaultRequestHeaders.Add("ProductId", @"PritezaPremium");
                    client.DefaultRequestHeaders.Add("CustomerId", customerId);

                    HttpResponseMessage res = await client.GetAsync(requestUrl);

                    if (!res.IsSuccessStatusCode) throw new ViConnectException(GetViConnectErrorCode(res));

                    string resContent = await res.Content.ReadAsStringAsync();

                    // Deserialization goes through the custom converters and the name-only binder;
                    // a body of "null" yields a null Session with no exception.
                    Session resCollection = JsonConvert.DeserializeObject<Session>(resContent, new ViConnectSerializationSettingProvider().SerializationSettings);

                    return resCollection;
                }
            }
            catch (Exception ex) when (!(ex is ViConnectException))
            {
                throw new ViConnectException(ViConnectErrorCode.UnhandledError);
            }
        }

        /// <summary>
        /// Gets the shortened session code from the Api. If none exists, the api will genrate a new one
        /// </summary>
        /// <returns>The sessio code</returns>
        /// <exception cref="ViConnectException">If the request returns with error.</exception>
        public static async Task<string> GetSessionShortCode()
        {
            string requestUrl = ViConnectAPIShortCodeUrl;

            try
            {
                using (var client = new HttpClient())
                {
                    // Requests the base code URL with nothing appended, and the body is returned
                    // raw, without trimming or JSON decoding.
                    HttpResponseMessage res = await client.GetAsync(requestUrl);

                    if (!res.IsSuccessStatusCode) throw new ViConnectException(GetViConnectErrorCode(res));

                    string resContnet = await res.Content.ReadAsStringAsync();

                    string result = resContnet;

                    return result;
                }
            }
            catch (Exception ex) when (!(ex is ViConnectException))
            {
                throw new ViConnectException(ViConnectErrorCode.UnhandledError);
            }
        }
        public static string SessionId { get; set; } = string.Empty;

        public static string SessionShortCode { get; set; } = string.Empty;
        /// <summary>
        /// Callers cannot await this method. It returns at the first await, and a failure after that
        /// is not reported to the caller.
        /// </summary>
        public static async void SetSessionToShortCode(string shortCode, string sessionId)
        {
            // For shortCode "AB12" and sessionId "x" this gives ".../code/v1/AB12/x".
            string requestUrl = ViConnectAPIShortCodeUrl + shortCode + "/" + sessionId;

            try
            {
                using (var client = new HttpClient())
                {
                    // Sends a PUT with no content; the path alone carries both values.
                    HttpResponseMessage res = await client.PutAsync(requestUrl, null);

                    // This exception is caught just below and discarded, so a rejected link, for
                    // example a 404, goes unnoticed.
                    if (!res.IsSuccessStatusCode) throw new ViConnectException(GetViConnectErrorCode(res));
                }
            }
            catch (Exception)
            {
                // An async void method has no caller to receive the error, so it is not rethrown.
            }
        }

        public static async Task<string> GetSessionIdByShortCode(string shortCode)
        {
            // The short code is appended unescaped, so it must already be a valid path segment.
            string requestUrl = ViConnectAPIShortCodeUrl + shortCode;

            try
            {
                using (var client = new HttpClient())
                {
                    HttpResponseMessage res = await client.GetAsync(requestUrl);

                    // A 404 returns an empty string before reaching the catch, so callers treat
                    // empty as "no session" and only other statuses throw.
                    if (!res.IsSuccessStatusCode)
                    {
                        //If no content is found, there are no sessions for the shortCode. 
                        if (res.StatusCode == HttpStatusCode.NotFound) return string.Empty;
                        else throw new ViConnectException(GetViConnectErrorCode(res));
                    }

                    // The session id comes back as the raw body text, unparsed and untrimmed.
                    string resContnet = await res.Content.ReadAsStringAsync();

                    string result = resContnet;

                    return result;
                }
            }
            catch (Exception ex) when (!(ex is ViConnectException))
            {
                throw new ViConnectException(ViConnectErrorCode.UnhandledError);
            }
        }

        /// <summary>
        /// Generates a new session.
        /// </summary>
        /// <returns></returns>
        public static string GenerateSessionId()
        {
            // The default format gives 36 lowercase characters with hyphens, which need no
            // escaping in the URLs built here.
            string result = Guid.NewGuid().ToString();

            return result;
        }

        /// <summary>
        /// Gets the session QR code.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <returns></returns>
        public static Image GetSessionQRCode(string sessionId)
        {
            // Null or empty ids produce no image, so callers must handle a null return.
            if (string.IsNullOrEmpty(sessionId)) return null;
            // The id is appended without URL encoding, which a GUID string does not need.
            string requestUrl = "https://qr-portal.example/qr?s=" + sessionId;

            Image result = QRBasketManager.GenerateQRCodeImage(requestUrl, true);

            return result;
        }

        private static ViConnectErrorCode GetViConnectErrorCode(HttpResponseMessage responseMessage)
        {
            // Only NotFound gets its own code, BasketNotFound; 500 and every other status map to
            // UnhandledError.
            switch (responseMessage.StatusCode)
            {
                case HttpStatusCode.NotFound: return ViConnectErrorCode.BasketNotFound;
                case HttpStatusCode.InternalServerError: return ViConnectErrorCode.UnhandledError;
                default: return ViConnectErrorCode.UnhandledError;
            }
        }
    }

    /// <summary>
    /// Carries only an error code; no message is passed to the base class, so Message holds the
    /// default text.
    /// </summary>
    public class ViConnectException : Exception
    {
        /// <summary>
        /// Set once in the constructor and read by callers to tell a missing basket from other
        /// failures.
        /// </summary>
        public readonly ViConnectErrorCode ErrorCode;

        public ViConnectException(ViConnectErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }
    }
}
