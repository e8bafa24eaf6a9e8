using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework.Panorama.Rendering;
using Priteza.Web.Services;
using Priteza.Web.Services.Helper;
using Priteza.Web.Services.Model;
using Program.Tests.CommonInternet;
using Xunit;

namespace Program.Tests.PritezaWebServices
{
    /// <summary>
    /// The album, update and partner services, opened as the program opens them, against stand-ins on 127.0.0.1.
    /// </summary>
    public class ServiceKindTests
    {
        /// <summary>
        /// Answers the album client's two operations; the album name and the project names embed
        /// their inputs, so the test can see that the arguments arrived intact.
        /// </summary>
        private class AlbumStandIn
        {
            public AlbumInfo[] GetAlbumsInfos(string email)
            {
                return new[] { new AlbumInfo { AlbumId = 4, Name = "Bathrooms of " + email } };
            }

            public List<ProjectInfo> GetPriteZaProjects(CustomerInformation customer, int countProjects)
            {
                // Builds one project per requested count. For example, customer C-17 and count 2
                // give "C-17 project 1" and "C-17 project 2".
                return Enumerable.Range(1, countProjects).Select(i => new ProjectInfo { Name = customer.CustomerID + " project " + i, RenderQuality = RenderQuality.Medium }).ToList();
            }
        }

        private class UpdateStandIn
        {
            /// <summary>
            /// Read by the test after the server is gone, to confirm what the update client sent.
            /// </summary>
            public readonly List<string> Registered = new List<string>();

            public List<UpdateItemInfo> GetLatestUpdates(CustomerInformation customerInfo)
            {
                return new List<UpdateItemInfo> { new UpdateItemInfo { ID = 12, Name = "Tiles Nord", Type = VersionType.Tile, URL = "http://127.0.0.1/12.zip" } };
            }

            public UpdateItemInfo RegisterTileBrand(CustomerInformation customerInfo, UpdateItemInfo updateItem)
            {
                Registered.Add(customerInfo.CustomerID + ":" + updateItem.Name);
                // The returned ID depends on how many brands are registered so far, so the first
                // call yields 900 + 1 = 901.
                updateItem.ID = 900 + Registered.Count;
                return updateItem;
            }
        }

        [Fact]
        public void AlbumServiceListsTheAlbumsAndTheProjectsOfTheUser()
        {
            using (WcfStandIn server = new WcfStandIn(new AlbumStandIn()))
            using (DisposableUserAlbumServiceClient client = ServicesAccessHelper.ConnectToUserAlbumService(server.Host, "127.0.0.1", "ann", "secret"))
            {
                Assert.Equal("Bathrooms of ann@example.org", client.GetAlbumsInfos("ann@example.org").Single().Name);
                Assert.Equal(new[] { "C-17 project 1", "C-17 project 2" }, client.GetPriteZaProjects(UploadServiceTests.Customer("C-17"), 2).Select(p => p.Name));
                // Both calls go to the same path, so the helper builds its address from the host
                // passed in plus that service path.
                Assert.Equal(new[] { "/UserAlbumService.svc", "/UserAlbumService.svc" }, server.Paths);
            }
        }

        [Fact]
        public void UpdateServiceListsTheLatestUpdatesAndRegistersATileBrand()
        {
            UpdateStandIn service = new UpdateStandIn();
            using (WcfStandIn server = new WcfStandIn(service))
            using (DisposableUpdateServiceClient client = ServicesAccessHelper.ConnectToUpdateService(server.Host, "127.0.0.1"))
            {
                UpdateItemInfo latest = client.GetLatestUpdates(UploadServiceTests.Customer("C-17")).Single();
                UpdateItemInfo registered = client.RegisterTileBrand(UploadServiceTests.Customer("C-17"), new UpdateItemInfo { Name = "Own tiles", Type = VersionType.Tile });

                // ID is compared as a boxed decimal, so the expected values carry the m suffix.
                Assert.Equal(new object[] { 12m, "Tiles Nord", VersionType.Tile }, new object[] { latest.ID, latest.Name, latest.Type });
                Assert.Equal(901m, registered.ID);
            }

            Assert.Equal(new[] { "C-17:Own tiles" }, service.Registered);
        }

        [Fact]
        public void PartnerConnectorUploadsTheDesignProjectAndReadsTheAnswer()
        {
            List<string> received = new List<string>();
            using (SoapStandIn server = new SoapStandIn((action, request) =>
            {
                XNamespace ns = request.Name.Namespace;
                // The text after the action's last colon is the operation name, and the
                // DesignProjectData element carries the string the connector uploaded.
                received.Add(action.Substring(action.LastIndexOf(':') + 1) + " " + request.Element(ns + "DesignProjectData").Value);
                // Only the first call gets "true", so the two asserts below show that the
                // connector returns the server's answer rather than a fixed value.
                return new XElement(ns + (request.Name.LocalName + "Response"), new XElement(ns + "return", received.Count == 1 ? "true" : "false"));
            }))
            {
                PriteZaConnector connector = new PriteZaConnector(server.Url);

                Assert.True(connector.UploadDesignProjectItems("<items count=\"3\"/>"));
                Assert.False(connector.UploadFullDesignProject("<project/>"));
            }

            Assert.Equal(new[] { "UploadDesignProjectItems <items count=\"3\"/>", "UploadFullDesignProject <project/>" }, received);
        }
    }
}
