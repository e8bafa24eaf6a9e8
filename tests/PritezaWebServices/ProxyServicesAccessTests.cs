/*
 * Checks that ProxyServicesAccessHelper builds its service clients from Get.PritezaSettings. The
 * test points the settings at local WcfStandIn servers, opens the update and album clients and
 * calls one method on each. It then checks the result and the request path the server saw. The
 * five settings it changes are copied when the instance is built and written back in Dispose,
 * because the settings object is shared across the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework;
using Priteza.MiroTo.OnlineServices;
using Priteza.Web.Services;
using Priteza.Web.Services.Helper;
using Priteza.Web.Services.Model;
using Program.Tests.CommonInternet;
using Xunit;

namespace Program.Tests.PritezaWebServices
{
    /// <summary>
    /// The clients as the designer opens them: ProxyServicesAccessHelper reads the service addresses from the
    /// settings, which point at stand-ins on 127.0.0.1.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class ProxyServicesAccessTests : IDisposable
    {
        /// <summary>
        /// The customer id is echoed in the name, so the test sees that its argument arrived.
        /// </summary>
        private class UpdateStandIn
        {
            public List<UpdateItemInfo> GetLatestUpdates(CustomerInformation customerInfo)
            {
                return new List<UpdateItemInfo> { new UpdateItemInfo { ID = 12, Name = "Tiles of " + customerInfo.CustomerID, Type = VersionType.Tile } };
            }
        }

        private class AlbumStandIn
        {
            public AlbumInfo[] GetAlbumsInfos(string email)
            {
                return new[] { new AlbumInfo { AlbumId = 4, Name = "Bathrooms of " + email } };
            }
        }

        /// <summary>
        /// Field initialisers run before the constructor body, so these copies hold the values from
        /// before the constructor changes the DNS identities.
        /// </summary>
        private readonly string[] saved =
        {
            Get.PritezaSettings.PritezaApplicationServicesHost,
            Get.PritezaSettings.PritezaApplicationServicesHostSecondary,
            Get.PritezaSettings.PritezaPublishingServicesHost,
            Get.PritezaSettings.PritezaPublishingDnsIdentity,
            Get.PritezaSettings.PritezaPublishingDnsIdentitySecondary,
        };

        public ProxyServicesAccessTests()
        {
            Get.PritezaSettings.PritezaPublishingDnsIdentity = "127.0.0.1";
            Get.PritezaSettings.PritezaPublishingDnsIdentitySecondary = "127.0.0.1";
        }

        public void Dispose()
        {
            Get.PritezaSettings.PritezaApplicationServicesHost = saved[0];
            Get.PritezaSettings.PritezaApplicationServicesHostSecondary = saved[1];
            Get.PritezaSettings.PritezaPublishingServicesHost = saved[2];
            Get.PritezaSettings.PritezaPublishingDnsIdentity = saved[3];
            Get.PritezaSettings.PritezaPublishingDnsIdentitySecondary = saved[4];
        }

        /// <summary>
        /// An address on this machine where nothing listens.
        /// </summary>
        private static string DeadHost()
        {
            // Port 0 lets the system pick a free port. The listener is stopped at once, so nothing
            // listens there when the address is used.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port;
        }

        [Fact]
        public void UpdateClientFromTheSettingsFallsBackToTheSecondaryHostOverHttp()
        {
            using (WcfStandIn server = new WcfStandIn(new UpdateStandIn()))
            {
                // The primary host gets the dead address, so the client can only get through via
                // the secondary host.
                Get.PritezaSettings.PritezaApplicationServicesHost = DeadHost();
                // Without transport security the designer calls the application services over plain http.
                Get.PritezaSettings.PritezaApplicationServicesHostSecondary = server.Host.Replace("http:", "https:");

                using (IDisposableUpdateServiceClient client = ProxyServicesAccessHelper.ConnectToUpdateServiceClient())
                {
                    Assert.Equal("Tiles of C-17", client.GetLatestUpdates(UploadServiceTests.Customer("C-17")).Single().Name);
                }

                // The server saw exactly one request, at the update service path.
                Assert.Equal(new[] { "/UpdateService.svc" }, server.Paths);
            }
        }

        [Fact]
        public void AlbumClientFromTheSettingsReachesThePublishingHost()
        {
            using (WcfStandIn server = new WcfStandIn(new AlbumStandIn()))
            {
                // The publishing host points straight at the local server.
                Get.PritezaSettings.PritezaPublishingServicesHost = server.Host;

                using (DisposableUserAlbumServiceClient client = ProxyServicesAccessHelper.ConnectToUserAlbumService())
                {
                    // The address passed in is echoed in the album name.
                    Assert.Equal("Bathrooms of ann@example.org", client.GetAlbumsInfos("ann@example.org").Single().Name);
                }

                Assert.Equal(new[] { "/UserAlbumService.svc" }, server.Paths);
            }
        }
    }
}
