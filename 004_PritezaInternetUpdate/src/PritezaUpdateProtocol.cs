/*
 * Wraps the update web service's SOAP operations in one lazily created client that every caller
 * reaches through Instance. The constructor reads the service URL and proxy settings once, so
 * later settings changes reach only a new instance. The single cookie container keeps session
 * cookies from one call, such as SimpleAuthentication, for later calls like GetUpdateItems and
 * ReportUserActions.
 */
namespace Priteza.InternetUpdate {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using Priteza.CommonInternet.TransferData;
    using System.Collections.Generic;
    using System.Net;

    [System.Web.Services.WebServiceBindingAttribute(Name="HWServiceClassSoap", Namespace="http://update.softvendor.example/")]
    internal class PritezaUpdateProtocol : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Holds the one client, created on the first read of Instance.
        /// </summary>
        private static PritezaUpdateProtocol s_instance;

        private PritezaUpdateProtocol()
        {
            this.Url = Priteza.Framework.Get.PritezaSettings.WebServiceURL;
            this.CookieContainer = new CookieContainer();
            // Passes the default proxy in so that it stays in use when no custom proxy is
            // configured.
            this.Proxy = LoadProxy(this.Proxy);
        }

        /// <summary>
        /// Returns oldProxy unchanged unless UseCustomProxy is set; otherwise builds a proxy from
        /// the configured host and port that authenticates with the configured user name and
        /// password.
        /// </summary>
        internal static System.Net.IWebProxy LoadProxy(System.Net.IWebProxy oldProxy)
        {
            Priteza.Framework.Settings.PritezaSettings vs = Priteza.Framework.Get.PritezaSettings;
            if (!vs.UseCustomProxy)
                return oldProxy;
                                    
            System.Net.WebProxy proxy = new System.Net.WebProxy(vs.ProxyHost, vs.ProxyPort);
            System.Net.ICredentials credentials = new System.Net.NetworkCredential(vs.ProxyUserName, vs.ProxyPassword);
            proxy.Credentials = credentials;
            return proxy;
        }

        public static PritezaUpdateProtocol Instance
        {
            get
            {
                if (null == s_instance)
                    s_instance = new PritezaUpdateProtocol();
                return s_instance;
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute()]
        public AuthenticationError SimpleAuthentication(CustomerInfo customerInfo, VersionInfo versionInfo) {
            // Invoke sends the arguments in this order as the operation's parameters and returns
            // the response values, with the return value at index 0.
            object[] results = this.Invoke("SimpleAuthentication", new object[] {
                        customerInfo,
                        versionInfo});
            return ((AuthenticationError)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute()]
        public System.Collections.Generic.List<Priteza.CommonInternet.TransferData.UpdateItem> GetUpdateItems(System.Collections.Generic.List<CommonInternet.TransferData.VersionInfo> versions, bool demoMode) {
            object[] results = this.Invoke("GetUpdateItems", new object[] {
                        versions,
                        demoMode});
            return ((System.Collections.Generic.List<Priteza.CommonInternet.TransferData.UpdateItem>)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute()]
        public System.DateTime GetEndDataSupport() {
            object[] results = this.Invoke("GetEndDataSupport", new object[0]);
            return ((System.DateTime)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute()]
        public void ReportUserActions(ActionType actionType, long updateItemID) {
            // There is no return value; any failure surfaces as an exception from Invoke.
            this.Invoke("ReportUserActions", new object[] {
                        actionType,
                        updateItemID});
        }
    }
}
