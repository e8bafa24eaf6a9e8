/*
 * Drives ReportErrorProtocol against a SoapStandIn on loopback. Each callback records the
 * request's SOAPAction and body element, and answers with an element in the request's own
 * namespace. The tests cover SimpleAuthentication sending customer and version info and reading
 * back an error type and date, and an empty response meaning null. They also cover ReportError
 * carrying the exception's details, ReportProgramClose reaching the service, and a server-side
 * exception coming back as a SoapException.
 */
using System;
using System.Web.Services.Protocols;
using System.Xml.Linq;
using Priteza.CommonInternet;
using Priteza.CommonInternet.TransferData;
using Xunit;
using Version = Priteza.CommonInternet.TransferData.Version;

namespace Program.Tests.CommonInternet
{
    public class ReportErrorProtocolTests
    {
        /// <summary>
        /// The fixed customer info sent with every call; the first test reads its CustomerID back
        /// from the request.
        /// </summary>
        private static readonly CustomerInfo Customer = new CustomerInfo("C-17", "HW-1", "", "Ann", "Tiles Ltd", "ann@example.org",
            "de-DE", "DE", "123#45", "Linux", "session-1", false, true, false);

        /// <summary>
        /// The fixed version info; the first test checks that its Name arrives in the request.
        /// </summary>
        private static readonly VersionInfo Product = new VersionInfo("PriteZa", new Version(2025, 1), VersionType.Application, "PriteZa");

        [Fact]
        public void SimpleAuthenticationSendsCustomerAndVersionAndReadsTheError()
        {
            XElement received = null;
            string action = null;
            using (SoapStandIn service = new SoapStandIn((a, request) =>
            {
                action = a;
                received = request;
                // The response is built in the request's namespace, so the client finds the result
                // elements it expects.
                XNamespace ns = request.Name.Namespace;
                return new XElement(ns + "SimpleAuthenticationResponse",
                    new XElement(ns + "SimpleAuthenticationResult",
                        new XElement(ns + "Type", "EndSupportDate"),
                        new XElement(ns + "Date", "2026-01-31T00:00:00")));
            }))
            {
                AuthenticationError error = new ReportErrorProtocol(service.Url).SimpleAuthentication(Customer, Product);

                Assert.Equal(AuthenticationErrorType.EndSupportDate, error.Type);
                // The date string is parsed to a DateTime with no time of day.
                Assert.Equal(new DateTime(2026, 1, 31), error.Date);
            }

            // These checks come after the using block. The callback stored the request before the
            // response was sent, so the values are set once the call has returned.
            XNamespace sent = received.Name.Namespace;
            // The action header ends in the operation's name.
            Assert.Equal("http://update.priteza.example/SimpleAuthentication", action);
            Assert.Equal("C-17", received.Element(sent + "customerInfo").Element(sent + "CustomerID").Value);
            Assert.Equal("PriteZa", received.Element(sent + "versionInfo").Element(sent + "Name").Value);
        }

        [Fact]
        public void SimpleAuthenticationWithoutResultMeansAuthenticated()
        {
            // The response has no SimpleAuthenticationResult element, and the protocol returns
            // null for it.
            using (SoapStandIn service = new SoapStandIn((a, request) => new XElement(request.Name.Namespace + "SimpleAuthenticationResponse")))
            {
                Assert.Null(new ReportErrorProtocol(service.Url).SimpleAuthentication(Customer, Product));
            }
        }

        [Fact]
        public void ReportErrorAndProgramCloseReachTheService()
        {
            XElement error = null;
            string closeAction = null;
            using (SoapStandIn service = new SoapStandIn((a, request) =>
            {
                // Calls are told apart by the end of the action: the error report is kept and any
                // other call's action is recorded.
                if (a.EndsWith("/ReportError"))
                {
                    error = request.Element(request.Name.Namespace + "error");
                }
                else
                {
                    closeAction = a;
                }

                // An empty element named after the operation plus "Response" is enough for
                // operations that return nothing.
                return new XElement(request.Name.Namespace + request.Name.LocalName + "Response");
            }))
            {
                ReportErrorProtocol protocol = new ReportErrorProtocol(service.Url);

                // The request carries the location, the inner exception's full type name and its
                // message.
                protocol.ReportError(Customer, Product, new Error("Viewer::Open", "cannot open", new InvalidOperationException("broken file")));
                protocol.ReportProgramClose(Customer, Product);
            }

            XNamespace ns = error.Name.Namespace;
            Assert.Equal("Viewer::Open", error.Element(ns + "Location").Value);
            Assert.Equal("System.InvalidOperationException", error.Element(ns + "ExceptionName").Value);
            Assert.Equal("broken file", error.Element(ns + "ExceptionMessage").Value);
            Assert.Equal("http://update.priteza.example/ReportProgramClose", closeAction);
        }

        [Fact]
        public void ServiceFaultIsThrownToTheCaller()
        {
            using (SoapStandIn service = new SoapStandIn((a, request) => { throw new Exception("customer unknown"); }))
            {
                SoapException fault = Assert.ThrowsAny<SoapException>(() => new ReportErrorProtocol(service.Url).ReportProgramClose(Customer, Product));

                Assert.Contains("customer unknown", fault.Message);
            }
        }
    }
}
