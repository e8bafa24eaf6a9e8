/*
 * SOAP client built on SoapHttpClientProtocol for three document-style operations: a connection
 * call, a stock query for one part number and a bulk stock query by category key. Each method
 * packs its arguments into an object array. Invoke then sends them to the configured Url as a SOAP
 * request named after the method, and the first element of the reply is returned as a string.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Net;

namespace Priteza.Web.Services.Helper {
  /// <summary>
  /// The binding name and namespace given here are used to form the SOAP messages.
  /// </summary>
  [System.Web.Services.WebServiceBindingAttribute(Name="HWServiceClassSoap", Namespace="http://tempuri.org/")]
  public class PrivadorEpicorService : System.Web.Services.Protocols.SoapHttpClientProtocol {

    public PrivadorEpicorService(string url)
      : base()
    {
      this.Url = url;
      // A cookie container lets cookies set by the server be sent back on later calls through this
      // same instance.
      this.CookieContainer = new CookieContainer();
    }
    
    /// <summary>
    /// Chains to the URL constructor first so the cookie container is also set, then routes
    /// requests through the given proxy with its credentials.
    /// </summary>
    public PrivadorEpicorService(string url, string proxyHost, int proxyPort, ICredentials credentials)
      : this(url)
    {
      this.Proxy = new WebProxy(proxyHost, proxyPort)
      {
        Credentials = credentials
      };
    }

    [System.Web.Services.Protocols.SoapDocumentMethodAttribute()]
    public string web_connection(string MerchantID, string Password) {
    
      // The array order must match the operation's parameter order, because Invoke maps the values
      // by position.
      object[] results = this.Invoke("web_connection", new object[] {
                  MerchantID,
                  Password});
      // results[0] holds the operation's return value, and ToString throws if the service returned
      // null.
      return results[0].ToString();
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute()]
    public string web_stockquery(string MerchantID, string Password, string PartNo) {
      object[] results = this.Invoke("web_stockquery", new object[] {
                  MerchantID,
                  Password,
                  PartNo});
      return results[0].ToString();
    }
    
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute()]
    public string web_stockquerybulk(string MerchantID, string Password, string CategorySearchKey) {
      object[] results = this.Invoke("web_stockquerybulk", new object[] {
                  MerchantID,
                  Password,
                  CategorySearchKey});
      return results[0].ToString();
    }
  }
}
