/*
 * Checks three service clients against local servers: the SOAP stock query of
 * PrivadorServiceClient, the GLB request of PreviewClient, and how the activation client handles a
 * service that throws. SoapStandIn hands each request body to a lambda that returns the response
 * element, and WcfStandIn hosts a plain object. Endpoint builds a BasicHttpBinding endpoint for
 * contract T at the given address.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml.Linq;
using Priteza.Web.Services;
using Priteza.Web.Services.Helper;
using Priteza.Web.Services.Model;
using Priteza.Web.Services.Model.Activation;
using Program.Tests.CommonInternet;
using Xunit;

namespace Program.Tests.PritezaWebServices
{
    public class QueryServiceTests
    {
        /// <summary>
        /// Stand-in of the preview generator: remembers the files it was asked to convert.
        /// </summary>
        private class GeneratorStandIn
        {
            public readonly List<string> Generated = new List<string>();

            /// <summary>
            /// The path is recorded with ".vpr" replaced by ".glb", so the test sees which file was
            /// asked for.
            /// </summary>
            public void GenerateGLB(string pathToFile) { Generated.Add(pathToFile.Replace(".vpr", ".glb")); }
        }

        /// <summary>
        /// Stand-in of the licence server; like every licence check it always refuses.
        /// </summary>
        private class ActivationStandIn
        {
            public ActivationCodeInfo GetActivationCode(CustomerInformation customerInfo, uint addOnID)
            {
                throw new InvalidOperationException("Activation refused for " + customerInfo.CustomerID);
            }
        }

        private static ServiceEndpoint Endpoint<T>(string address)
        {
            return new ServiceEndpoint(ContractDescription.GetContract(typeof(T)), new BasicHttpBinding(), new EndpointAddress(address));
        }

        [Fact]
        public void StockQueryAsksTheStockServiceForThePart()
        {
            XElement asked = null;
            // The handler answers in the request's own namespace and puts the requested PartNo
            // into the result string, so the reply shows the part number was sent.
            using (SoapStandIn server = new SoapStandIn((action, request) =>
            {
                asked = request;
                XNamespace ns = request.Name.Namespace;
                return new XElement(ns + "web_stockqueryResponse",
                    new XElement(ns + "web_stockqueryResult", "<stock part=\"" + request.Element(ns + "PartNo").Value + "\">12</stock>"));
            }))
            using (PrivadorServiceClient client = new PrivadorServiceClient(server.Url))
            {
                // The client returns the text of the result element as it is.
                Assert.Equal("<stock part=\"WC-100\">12</stock>", client.web_stockquery("M-1", "secret", "WC-100"));
            }

            // The captured request shows that MerchantID carried the first argument.
            Assert.Equal("M-1", asked.Element(asked.Name.Namespace + "MerchantID").Value);
        }

        [Fact]
        public void PreviewClientAsksForTheGlbOfAFile()
        {
            GeneratorStandIn generator = new GeneratorStandIn();
            using (WcfStandIn server = new WcfStandIn(generator))
            using (PreviewClient client = new PreviewClient(Endpoint<IGeneratorService>(server.Host + "/GeneratorService.svc")))
            {
                client.GenerateGLB("Projects/Flat 3.vpr");
            }

            // The list is filled in this process, and the client has already been disposed by the
            // time it is checked.
            Assert.Equal(new[] { "Projects/Flat 3.glb" }, generator.Generated);
        }

        [Fact]
        public void ActivationServiceRefusalReachesTheCaller()
        {
            using (WcfStandIn server = new WcfStandIn(new ActivationStandIn()))
            using (DisposablePritezaActivationServiceClient client = new DisposablePritezaActivationServiceClient(Endpoint<IPritezaActivationService>(server.Host + "/PritezaActivationService.svc")))
            {
                // The exception thrown on the server reaches the caller as a FaultException or a
                // subtype of it. Its message carries the server's text, including the customer id.
                FaultException refusal = Assert.ThrowsAny<FaultException>(() => client.GetActivationCode(UploadServiceTests.Customer("C-17"), 4));
                Assert.Contains("refused for C-17", refusal.Message);
            }
        }
    }
}
