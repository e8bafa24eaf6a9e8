/*
 * Builds unsigned JWTs with chosen expiry times and starts an HttpListener on a free local port as
 * the token endpoint. By reflection it puts an access token one minute from its end and a refresh
 * token into DalvazaAccessTokensHolder. OAuth2Service.Autorize then renews once. The reply has an
 * access token but no refresh token, so the holder must keep the old refresh token.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Priteza.MiroTo.BriraLixsCenter;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The sign-in to the consulting center: an access token close to its end is renewed with the refresh token.
    /// </summary>
    public class OAuth2ServiceTests
    {
        private static string Jwt(DateTime expires)
        {
            // Base64url encoding: standard base64 with the padding trimmed and '+' and '/'
            // swapped, as JWT segments are written.
            Func<string, string> part = json => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            // exp is whole seconds since the Unix epoch in UTC.
            long exp = (long)(expires - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            // Header with alg none, the payload holding only exp, and an empty signature after the
            // last dot.
            return part("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + part("{\"exp\":" + exp + "}") + ".";
        }

        /// <summary>
        /// A token server that does not rotate refresh tokens answers the renewal without one; the next sign-in
        /// check goes on with the refresh token the program has.
        /// </summary>
        [Fact]
        public void RenewalWithoutANewRefreshToken_KeepsTheOldOne()
        {
            // Port 0 lets the system pick a free port, which is released again for the
            // HttpListener to take.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string url = "http://localhost:" + port + "/";
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(url);
                server.Start();
                // Only the first request to the listener is answered.
                Task answer = server.GetContextAsync().ContinueWith(t =>
                {
                    byte[] reply = Encoding.UTF8.GetBytes("{\"access_token\":\"" + Jwt(DateTime.UtcNow.AddHours(1)) + "\",\"id_token\":\"id\"}");
                    t.Result.Response.ContentType = "application/json";
                    t.Result.Response.OutputStream.Write(reply, 0, reply.Length);
                    t.Result.Response.Close();
                });

                object holder = typeof(OAuth2Service).Assembly.GetType("Priteza.MiroTo.BriraLixsCenter.DalvazaAccessTokensHolder")
                    .GetProperty("Instance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                PropertyInfo refreshToken = holder.GetType().GetProperty("Refresh_Token");
                string refresh = Jwt(DateTime.UtcNow.AddHours(8));
                // One minute left counts as close to the end, so the first Autorize renews.
                holder.GetType().GetProperty("Access_Token").SetValue(holder, Jwt(DateTime.UtcNow.AddMinutes(1)));
                refreshToken.SetValue(holder, refresh);

                OAuth2Service service = new OAuth2Service(new BriraLixCenterSettings { TokenServiceUrl = url });
                Assert.Null(service.Autorize(null).GetAwaiter().GetResult());
                // Waiting makes sure the reply was fully sent before the holder is checked.
                answer.Wait();
                // The reply had no refresh_token, and the holder still has the original one.
                Assert.Equal(refresh, refreshToken.GetValue(holder));
                // The second check runs with the kept refresh token and the new access token,
                // valid for an hour.
                Assert.Null(service.Autorize(null).GetAwaiter().GetResult());
            }
        }
    }
}
