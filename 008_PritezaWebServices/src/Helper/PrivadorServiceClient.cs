/*
 * Disposable wrapper around PrivadorEpicorService. Each constructor creates the SOAP client for a
 * URL, optionally through a proxy. The three operations forward their arguments to that client and
 * return its string reply, and Dispose releases it.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Net;

namespace Priteza.Web.Services.Helper
{
  public class PrivadorServiceClient : IDisposable
  {
    #region Private fields

    /// <summary>
    /// Set by the constructors and used by every operation. Dispose releases it.
    /// </summary>
    PrivadorEpicorService m_PrivadorEpicorService;
    #endregion

    #region Public constructors

    public PrivadorServiceClient(string url)
    {
      m_PrivadorEpicorService = new PrivadorEpicorService(url);
    }

    /// <summary>
    /// Runs the URL constructor first, then replaces that client with one configured for the proxy,
    /// so the field ends up holding the proxied client.
    /// </summary>
    public PrivadorServiceClient(string url, string proxyHost, int proxyPort, ICredentials credentials) : this(url)
    {
      m_PrivadorEpicorService = new PrivadorEpicorService(url, proxyHost, proxyPort, credentials);
    }

    #endregion

    #region Public methods

    [SoapDocumentMethod]
    public string web_connection(string MerchantID, string Password)
    {
      return m_PrivadorEpicorService.web_connection(MerchantID, Password);
    }

    [SoapDocumentMethod]
    public string web_stockquery(string MerchantID, string Password, string PartNo)
    {
      return m_PrivadorEpicorService.web_stockquery(MerchantID, Password, PartNo);
    }

    [SoapDocumentMethod]
    public string web_stockquerybulk(string MerchantID, string Password, string CategorySearchKey)
    {
      return m_PrivadorEpicorService.web_stockquerybulk(MerchantID, Password, CategorySearchKey);
    }
    #endregion

    /// <summary>
    /// The null check covers a field that was never assigned. Otherwise the SOAP client's own
    /// Dispose releases it.
    /// </summary>
    public void Dispose()
    {
      if (m_PrivadorEpicorService != null)
        m_PrivadorEpicorService.Dispose();
    }
  }
}
