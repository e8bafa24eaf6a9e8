/*
 * Wraps a SOAP web service with three operations: authentication, error reporting and
 * program-close reporting. Each method passes its arguments, in declared order, to Invoke under
 * the operation's name. Cookies the server sets are kept in one container per instance and sent
 * again on later calls.
 */
using System.Net;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Priteza.CommonInternet
{
    [WebServiceBinding(Name = "HWServiceClassSoap", Namespace = "http://update.priteza.example/")]
    public class ReportErrorProtocol : SoapHttpClientProtocol
    {
        public ReportErrorProtocol(string url)
        {
            Url = url;
            CookieContainer = new CookieContainer();
        }

        public ReportErrorProtocol(string url, string proxyHost, int proxyPort,
                                   ICredentials credentials)
            : this(url)
        {
            // Chains to the URL constructor first, so the cookie container is also set up when a
            // proxy is used.
            Proxy = new WebProxy(proxyHost, proxyPort) { Credentials = credentials };
        }

        [SoapDocumentMethod]
        public TransferData.AuthenticationError
            SimpleAuthentication(TransferData.CustomerInfo customerInfo,
                                   TransferData.VersionInfo versionInfo)
        {
            // Invoke returns the response values as an array, and element 0 holds the operation's
            // return value.
            return (TransferData.AuthenticationError)Invoke("SimpleAuthentication",
                       new object[] {customerInfo, versionInfo})[0];
        }

        [SoapDocumentMethod]
        public void ReportError(TransferData.CustomerInfo customerInfo,
                                   TransferData.VersionInfo versionInfo,
                                   TransferData.Error error)
        {
            // Invoke matches arguments to the operation's parameters by position, so this order
            // must stay as it is.
            Invoke("ReportError", new object[] {customerInfo, versionInfo, error});
        }

        [SoapDocumentMethod]
        public void ReportProgramClose(TransferData.CustomerInfo customerInfo,
                                         TransferData.VersionInfo versionInfo)
        {
            Invoke("ReportProgramClose", new object[] {customerInfo, versionInfo});
        }
    }
}
