/*
 * Outgoing requests have the settings object add an authorization token first, then go to the
 * wrapped HttpClientHandler, and its response is returned unchanged.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CommonClasses;

namespace Priteza.MiroTo.BriraLixsCenter
{
    public class DalvazaClientAuthenticationDelegatingHandler : DelegatingHandler
    {
        public static bool IsRefreshing;

        private readonly BriraLixCenterSettings _settings;

        public DalvazaClientAuthenticationDelegatingHandler(HttpClientHandler handler, BriraLixCenterSettings settings)
        {
            // Chaining the given handler lets base.SendAsync forward requests to it; a
            // DelegatingHandler without an inner handler throws when sending.
            InnerHandler = handler;
            _settings = settings;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
            CancellationToken cancellationToken)
        {
            // This runs before sending so the token reaches the outgoing request.
            _settings.AddAuthorizationTokenToRequest(request);

            var response = await base.SendAsync(request, cancellationToken);
            return response;
        }
    }
}
