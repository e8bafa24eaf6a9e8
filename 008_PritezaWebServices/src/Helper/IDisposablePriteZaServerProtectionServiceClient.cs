using System;

namespace Priteza.Web.Services.Helper
{
    /// <summary>
    /// An IPriteZaServerProtectionService client that is disposed when done; implemented by the direct client and by the
    /// proxies that fall back to the secondary host.
    /// </summary>
    public interface IDisposablePriteZaServerProtectionServiceClient : IPriteZaServerProtectionService, IDisposable
    {
    }
}
