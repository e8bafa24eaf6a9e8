/*
 * Sends planning data and document files to remote endpoints taken from a settings object, and
 * fetches an access token. Planning posts and token requests go through an HttpClient whose
 * handler chain starts with an authentication delegating handler built from the same settings.
 * File uploads and updates use WebClient instead: the settings add a token to the client, the file
 * is buffered into a multipart body in memory, and the Location response header is returned. The
 * upload and update methods come in pairs that differ only in whether the ids travel in the query
 * string or as extra multipart fields. A successful token fetch writes the access token into the
 * shared DalvazaAccessTokensHolder.Instance.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using Priteza.Datamodel.Priteza.Datamodel.Output.Dalvaza;

namespace Priteza.MiroTo.BriraLixsCenter
{
    public class BriraLixCenterClientService : IDisposable
    {
        /// <summary>
        /// Supplies every endpoint URL, the token service URL and the token placed on WebClient
        /// requests; it is fixed for the lifetime of the service.
        /// </summary>
        private BriraLixCenterSettings m_serviceSetting;

        public bool IsPritezaTestService { get; private set; }
        public BriraLixCenterClientService(BriraLixCenterSettings serviceSetting)
        {
            m_serviceSetting = serviceSetting;
            // The null check comes first because ToLower would throw on a missing URL; the match
            // ignores case, so a URL containing "Priteza360" also sets the flag.
            if (serviceSetting.ApiPlanningsUrl != null
                && serviceSetting.ApiPlanningsUrl.ToLower().Contains("priteza360"))
            {
                IsPritezaTestService = true;
            }
        }

        private HttpClient HttpClient
        {
            get
            {

                // Each read of this property builds a new handler and client, so every caller gets
                // its own instance and must dispose it, as SendPlannings does with its using
                // block.
                var handler = new HttpClientHandler();
                return new HttpClient(new DalvazaClientAuthenticationDelegatingHandler(handler, m_serviceSetting));
            }
        }

        public async Task<(string id, string location, HttpStatusCode statusCode)?> SendPlannings(DalvazaPlanning dalvazaPlanning)
        {
            using (var client = HttpClient)
            {
                string json = JsonConvert.SerializeObject(dalvazaPlanning, Formatting.Indented);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                string plainUrl = m_serviceSetting.GetPlanningsEndPoint();

                UriBuilder uriBuilder = new UriBuilder(plainUrl);

                // Success is judged only by the status code; the body is read and parsed only in
                // that branch.
                var response = await client.PostAsync(uriBuilder.ToString(), content);
                if (response.IsSuccessStatusCode)
                {
                    var dalvazaResponseText = await response.Content.ReadAsStringAsync();
                    JObject dalvazaResponse = JObject.Parse(dalvazaResponseText);
                    // A response object without an "id" property yields a null id rather than an
                    // exception, but a body that is not a JSON object makes JObject.Parse throw.
                    var id = dalvazaResponse.GetValue("id")?.ToString();
                    return (id, response.Headers.Location?.ToString(), response.StatusCode);
                }
                else
                {
                    // Both branches return a tuple, so the nullable result is never null here;
                    // callers tell failure apart by the null id and the status code.
                    return (null, null, response.StatusCode);
                }
            }
        }

        public async Task<string> UploadBinary(
            string sharedProcessId,
            string materialListId,
            string filePath,
            UploadProgressChangedEventHandler uploadProgress = null)
        {
            // FormUrlEncodedContent does the percent-encoding, e.g. sharedProcessId "a b" and
            // materialListId "7" read back as "sharedProcessId=a+b&materialListId=7".
            var queryHolder = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("sharedProcessId", sharedProcessId),
                new KeyValuePair<string, string>("materialListId", materialListId),
            });

            string plainUrl = m_serviceSetting.GetDocumentsEndPoint();

            UriBuilder uriBuilder = new UriBuilder(plainUrl);

            // Setting Query replaces any query string already present in the configured endpoint.
            uriBuilder.Query = await queryHolder.ReadAsStringAsync();

            using (var memoryHolder = new MemoryStream())
            using (WebClient client = new WebClient())
            using (FileStream fileStreamHolder = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                m_serviceSetting.AddAuthorizationTokenToRequest(client);

                // The whole file is copied into memory and then copied again into the multipart
                // bytes, so memory use is about twice the file size.
                fileStreamHolder.CopyTo(memoryHolder);

                var byteContent = new ByteArrayContent(memoryHolder.ToArray());
                // The media type is chosen from the file extension, e.g. ".pdf" gives
                // application/pdf, and unknown extensions fall back to application/octet-stream.
                byteContent.Headers.ContentType = new MediaTypeHeaderValue(MimeMapping.GetMimeMapping(filePath));

                var content = new MultipartFormDataContent();
                // The part's file name comes from the stream's Name, whereas the update methods
                // send Path.GetFileName of the path.
                content.Add(byteContent, "file", fileStreamHolder.Name);

                // The multipart body is serialized with its generated boundary, and the
                // Content-Type header added next carries that same boundary, so the two must come
                // from the same content object.
                byte[] data = await content.ReadAsByteArrayAsync();

                client.Headers.Add(HttpRequestHeader.ContentType, content.Headers.ContentType.ToString());

                try
                {
                    // Subscribing a null handler is a no-op, so the optional progress callback
                    // needs no check; the finally block detaches it whether or not the upload
                    // succeeds.
                    client.UploadProgressChanged += uploadProgress;
                    var response = await client.UploadDataTaskAsync(uriBuilder.ToString(), data);

                    // The returned value is the Location header, which is null when the server
                    // sends none.
                    var location = client.ResponseHeaders[HttpResponseHeader.Location];

                    // Encoding.Default decodes with the system's default code page, and the parsed
                    // values are not part of the result.
                    string s = Encoding.Default.GetString(response);
                    JObject documentResponse = JObject.Parse(s);

                    var sharedProcessIdDocument = documentResponse.GetValue("sharedProcessId")?.ToString();
                    var materialListIdDocument = documentResponse.GetValue("materialListId")?.ToString();
                    var id = documentResponse.GetValue("id")?.ToString();

                    return location;
                }
                catch (WebException ex)
                {                    
                    throw ex;
                }
                finally
                {
                    client.UploadProgressChanged -= uploadProgress;
                }

            }
        }
        /// <summary>
        /// Sends the same multipart upload as UploadBinary, but posts to the bare documents
        /// endpoint and carries the two ids as extra form fields instead of query parameters.
        /// </summary>
        public async Task<string> UploadBinaryWithoutQueryParamss(
    string sharedProcessId,
    string materialListId,
    string filePath,
    UploadProgressChangedEventHandler uploadProgress = null)
        {
            string plainUrl = m_serviceSetting.GetDocumentsEndPoint();

            UriBuilder uriBuilder = new UriBuilder(plainUrl);

            using (var memoryHolder = new MemoryStream())
            using (WebClient client = new WebClient())
            using (FileStream fileStreamHolder = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                m_serviceSetting.AddAuthorizationTokenToRequest(client);

                fileStreamHolder.CopyTo(memoryHolder);

                var byteContent = new ByteArrayContent(memoryHolder.ToArray());
                byteContent.Headers.ContentType = new MediaTypeHeaderValue(MimeMapping.GetMimeMapping(filePath));

                var content = new MultipartFormDataContent();
                content.Add(byteContent, "file", fileStreamHolder.Name);
                // Each id becomes its own text part named after the parameter, next to the "file"
                // part.
                content.Add(new StringContent(sharedProcessId), "sharedProcessId");
                content.Add(new StringContent(materialListId), "materialListId");

                byte[] data = await content.ReadAsByteArrayAsync();

                client.Headers.Add(HttpRequestHeader.ContentType, content.Headers.ContentType.ToString());

                try
                {
                    client.UploadProgressChanged += uploadProgress;
                    var response = await client.UploadDataTaskAsync(uriBuilder.ToString(), data);

                    var location = client.ResponseHeaders[HttpResponseHeader.Location];

                    string s = Encoding.Default.GetString(response);
                    JObject documentResponse = JObject.Parse(s);

                    var sharedProcessIdDocument = documentResponse.GetValue("sharedProcessId")?.ToString();
                    var materialListIdDocument = documentResponse.GetValue("materialListId")?.ToString();
                    var id = documentResponse.GetValue("id")?.ToString();

                    return location;
                }
                catch (WebException ex)
                {
                    throw ex;
                }
                finally
                {
                    client.UploadProgressChanged -= uploadProgress;
                }
            }
        }
        /// <summary>
        /// Replaces a document with a PUT that names it through the "datei" query parameter; a
        /// WebException, which WebClient raises for error statuses too, is turned into an empty
        /// string, while success without a Location header returns null.
        /// </summary>
        public async Task<string> UpdateBinary(string datei, string filePath)
        {
            var queryHolder = new FormUrlEncodedContent(new[]
            {
        new KeyValuePair<string, string>("datei", datei)
    });

            string plainUrl = m_serviceSetting.GetDocumentsEndPoint();
            UriBuilder uriBuilder = new UriBuilder(plainUrl);

            uriBuilder.Query = await queryHolder.ReadAsStringAsync();

            using (var memoryHolder = new MemoryStream())
            using (WebClient client = new WebClient())
            {
                m_serviceSetting.AddAuthorizationTokenToRequest(client);

                // The file is read in one call, and the memory stream opened above is not
                // involved.
                var byteContent = new ByteArrayContent(File.ReadAllBytes(filePath));
                byteContent.Headers.ContentType = new MediaTypeHeaderValue(MimeMapping.GetMimeMapping(filePath));

                var content = new MultipartFormDataContent();
                // Only the name part of the path is sent, e.g. a file at "C:\docs\plan.pdf" goes
                // up as "plan.pdf".
                content.Add(byteContent, "file", Path.GetFileName(filePath));

                byte[] data = await content.ReadAsByteArrayAsync();

                client.Headers.Add(HttpRequestHeader.ContentType, content.Headers.ContentType.ToString());

                try
                {
                    await client.UploadDataTaskAsync(uriBuilder.ToString(), "PUT", data);

                    var location = client.ResponseHeaders[HttpResponseHeader.Location];

                    return location;
                }
                catch (WebException)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same PUT as UpdateBinary, with "datei" moved from the query string into a multipart
        /// field and the same empty-string result on a WebException.
        /// </summary>
        public async Task<string> UpdateBinaryWithoutQueryParams(string datei, string filePath)
        {
            string plainUrl = m_serviceSetting.GetDocumentsEndPoint();
            UriBuilder uriBuilder = new UriBuilder(plainUrl);

            using (var memoryHolder = new MemoryStream())
            using (WebClient client = new WebClient())
            {
                m_serviceSetting.AddAuthorizationTokenToRequest(client);

                var byteContent = new ByteArrayContent(File.ReadAllBytes(filePath));
                byteContent.Headers.ContentType = new MediaTypeHeaderValue(MimeMapping.GetMimeMapping(filePath));

                var content = new MultipartFormDataContent();
                content.Add(byteContent, "file", Path.GetFileName(filePath));
                content.Add(new StringContent(datei), "datei");

                byte[] data = await content.ReadAsByteArrayAsync();

                client.Headers.Add(HttpRequestHeader.ContentType, content.Headers.ContentType.ToString());

                try
                {
                    await client.UploadDataTaskAsync(uriBuilder.ToString(), "PUT", data);

                    var location = client.ResponseHeaders[HttpResponseHeader.Location];

                    return location;
                }
                catch (WebException)
                {
                    return string.Empty;
                }
            }
        }


        /// <summary>
        /// Returns (null, status) for a non-success status, null when the body deserializes to
        /// null, and otherwise the whole response body text with the status; any exception is
        /// rethrown to the caller.
        /// </summary>
        public async Task<(string accessToken, HttpStatusCode statusCode)?> GetAuthorizationToken()
        {
            try
            {
                LoginCredentials loginCredentials = new LoginCredentials();

                var credentialsJson = JsonConvert.SerializeObject(loginCredentials);
                var content = new StringContent(credentialsJson, Encoding.UTF8, "application/json");

                UriBuilder uriBuilder = new UriBuilder(m_serviceSetting.TokenServiceUrl);

                // This one form payload serves both as the query string and as the POST body.
                var apiPayload = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("login", "m_serviceSetting.OAuth2Login"),
                    new KeyValuePair<string, string>("password", "m_serviceSetting.OAuth2Password")
                });

                uriBuilder.Query = await apiPayload.ReadAsStringAsync();

                using (var response = await HttpClient.PostAsync(uriBuilder.ToString(), apiPayload))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        return (null, response.StatusCode);
                    }

                    using (var result = response.Content)
                    {
                        var jsonResponse = await result.ReadAsStringAsync();
                        // Json.NET binds the access_token property by name and ignores any other
                        // fields in the response.
                        var objResponse = JsonConvert.DeserializeObject<ResponsOAuth2>(jsonResponse);

                        if (objResponse == null)
                        {
                            // For this nullable tuple return type, default is null.
                            return default;
                        }

                        // The shared holder is overwritten on every successful call, so the latest
                        // token wins for all readers of that instance.
                        DalvazaAccessTokensHolder.Instance.Access_Token = objResponse.access_token;

                        return (jsonResponse, response.StatusCode);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Dispose()
        {
            HttpClient?.Dispose();
        }

        /// <summary>
        /// Login pair of the token service, sent as JSON.
        /// </summary>
        private class LoginCredentials
        {
            public string login { get; set; }
            public string password { get; set; }
        }

        /// <summary>
        /// Holds the single field read from the token service response; a response without
        /// access_token leaves it null, and that null is still stored in the holder.
        /// </summary>
        private class ResponsOAuth2
        {
            public string access_token { get; set; }
        }
    }
}
