using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Priteza.Framework.Panorama.Rendering;
using Priteza.Web.Services;
using Priteza.Web.Services.Model;
using Priteza.Web.Services.Model.Media;
using Xunit;

namespace Program.Tests.PritezaWebServices
{
    /// <summary>
    /// The upload clients keep a session over several calls. Mono's WCF cannot build the message
    /// security of their WSHttpBinding, so here they run over a session-keeping net.tcp binding
    /// to a stand-in service on 127.0.0.1.
    /// </summary>
    public class UploadServiceTests
    {
        /// <summary>
        /// Stand-in of the publishing server: keeps what each upload session sends and hands out a
        /// new element id when the upload is finalized.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class PublishingStandIn : IUserVideoService, IUserPanoramaService, IUserProjectService
        {
            /// <summary>
            /// One entry per finalized upload; its count also numbers the returned element ids.
            /// </summary>
            public readonly List<string> Uploads = new List<string>();
            /// <summary>
            /// Set by a test between sessions. NO_ERROR lets uploads through, while
            /// DISK_SPACE_IS_FULL makes IsUserDiskSpaceFull true and makes File refuse chunks.
            /// </summary>
            public int Permission = ServiceErrorCodes.NO_ERROR;
            /// <summary>
            /// State of the running upload, reset by Start. Because one instance serves every
            /// session, starting a new upload overwrites these values.
            /// </summary>
            private string m_name;
            private int m_fileBytes;
            private int m_previewBytes;

            public bool IsUserDiskSpaceFull() { return Permission == ServiceErrorCodes.DISK_SPACE_IS_FULL; }
            public bool CanUploadSharedElement(CustomerInformation customer) { return Permission == ServiceErrorCodes.NO_ERROR; }
            public int GetUploadPermission(CustomerInformation customer) { return Permission; }

            public string FinalizeSharedElementUploading()
            {
                // For example, a 4096-byte and a 904-byte file chunk plus a 300-byte preview give
                // "Bathroom tour:5000+300"; the returned id counts from element-1.
                Uploads.Add(m_name + ":" + m_fileBytes + "+" + m_previewBytes);
                return "element-" + Uploads.Count;
            }

            private void Start(PublishingInfo info) { m_name = info.Name; m_fileBytes = 0; m_previewBytes = 0; }
            private void File(byte[] buffer)
            {
                // The exception reaches the client as a FaultException, which is what the project
                // test expects.
                if (IsUserDiskSpaceFull())
                {
                    throw new InvalidOperationException("The disk space of the user is full.");
                }
                m_fileBytes += buffer.Length;
            }
            private void Preview(byte[] buffer) { m_previewBytes += buffer.Length; }

            public void BeginSession() { }
            public void EndSession() { }
            public void StartVideoUploading(VideoInfo info) { Start(info); }
            public void UploadNextVideoFileChunk(byte[] buffer) { File(buffer); }
            public void UploadNextVideoPreviewFileChunk(byte[] buffer) { Preview(buffer); }
            public int CompleteVideoUploading() { throw new NotSupportedException(); }
            /// <summary>
            /// Cancelling only drops the name; the byte counters stay until the next Start.
            /// </summary>
            public void CancelVideoUploading() { m_name = null; }
            public void StartAdditionalFileUploading(VideoInfo info) { Start(info); }
            public void StartPanoramaUploading(PanoramaInfo info, bool replace) { Start(info); }
            public void UploadNextPanoramaFileChunk(byte[] buffer) { File(buffer); }
            public int CompletePanoramaUploading() { throw new NotSupportedException(); }
            public void CancelPanoramaUploading() { m_name = null; }
            /// <summary>
            /// Each listed panorama carries a recorded upload text as its name, so a listing shows
            /// exactly what was finalized.
            /// </summary>
            public PanoramaInfo[] GetUserPanoramas() { return Uploads.Select(u => new PanoramaInfo { Name = u, RenderQuality = RenderQuality.High }).ToArray(); }
            public PanoramaInfo GetPanoramaInfo(int panoramaId) { throw new NotSupportedException(); }
            public byte[] GetNextPreviewFileChunk(int length) { throw new NotSupportedException(); }
            public byte[] GetNextPanoramaFileChunk(int length) { throw new NotSupportedException(); }
            public void ChangePanoramaPassword(string panoramaName, string newPassword) { }
            public void ChangeIsPublicProperty(string panoramaName, bool value) { }
            public void ChangeDescriptionProperty(string panoramaName, string value) { }
            public void StartPanoramaDownload(string panoramaName) { }
            public void EndPanoramaDownload() { }
            public void RemovePanorama(string panoramaName) { }
            public void AddCommentToPanorama(string username, int panoramaId, string message) { }
            public void DeletePanorama(int panoramaId) { }
            public bool IsExistPanorama(Guid guid) { return false; }
            public void StartAdditionalFileUploading(PanoramaInfo info) { Start(info); }
            public void StartProjectUploading(ProjectInfo info) { Start(info); }
            public void UploadNextProjectFileChunk(byte[] buffer) { File(buffer); }
            public void UploadNextPprojectPreviewFileChunk(byte[] buffer) { Preview(buffer); }
            public int CompleteProjectUploading() { throw new NotSupportedException(); }
            public void CancelProjectUploading() { m_name = null; }
            public void StartAdditionalFileUploading(ProjectInfo info) { Start(info); }
            public void UploadNextAdditionalFileChunk(byte[] buffer) { File(buffer); }
            /// <summary>
            /// Returns the file bytes counted by File for the running upload.
            /// </summary>
            public int CompleteAdditionalFileUploading() { return m_fileBytes; }
        }

        private sealed class Server : IDisposable
        {
            private readonly ServiceHost m_host;

            public Server(PublishingStandIn service, Type contract)
            {
                // Port 0 lets the system pick a free port, and the probe is stopped right away so
                // the host can bind that port.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Address = "net.tcp://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                // Passing an instance to ServiceHost requires InstanceContextMode.Single, which
                // PublishingStandIn declares; this is also why the test can read the same instance
                // afterwards.
                m_host = new ServiceHost(service, new Uri(Address));
                m_host.AddServiceEndpoint(contract, Binding(), "Service.svc");
                m_host.Open();
            }

            public string Address { get; private set; }

            /// <summary>
            /// Net.tcp without its transaction flow: Mono's transaction channels open a TransactionScope that they never
            /// dispose, which leaves an ambient transaction on the test's thread (later SQLite connections enlist in it).
            /// </summary>
            private static Binding Binding()
            {
                CustomBinding binding = new CustomBinding(new NetTcpBinding(SecurityMode.None));
                binding.Elements.Remove<TransactionFlowBindingElement>();
                return binding;
            }

            /// <summary>
            /// Uses the same binding and the same relative Service.svc address as the host, so
            /// client and service agree on transport and location.
            /// </summary>
            public ServiceEndpoint Endpoint<T>()
            {
                return new ServiceEndpoint(ContractDescription.GetContract(typeof(T)), Binding(), new EndpointAddress(Address + "Service.svc"));
            }

            public void Dispose()
            {
                // Closing the host ends any session still open on the server side.
                m_host.Close();
            }
        }

        /// <summary>
        /// Builds a CustomerInformation whose id is the given value and whose other fields are
        /// fixed; ServiceKindTests uses it too.
        /// </summary>
        internal static CustomerInformation Customer(string id)
        {
            return new CustomerInformation(id, "HW-1", "UHW-1", "Ann", "Tiles Ltd", "ann@example.org", "de-DE", "DE", "123", false,
                "Linux", "PriteZa", "PriteZa Premium Viewer", "2025.1.0.0", "build", "session-1", new PritezaAddOns(false, false, false, false, false));
        }

        [Fact]
        public void VideoIsUploadedInChunksAfterThePermissionIsAsked()
        {
            PublishingStandIn service = new PublishingStandIn();
            using (Server server = new Server(service, typeof(IUserVideoService)))
            using (DisposableUserVideoServiceClient client = new DisposableUserVideoServiceClient(server.Endpoint<IUserVideoService>()))
            {
                Assert.Equal(ServiceErrorCodes.NO_ERROR, client.GetUploadPermission(Customer("C-17")));
                client.StartVideoUploading(new VideoInfo { Name = "Bathroom tour", FileSize = 5000, RenderQuality = RenderQuality.High });
                client.UploadNextVideoFileChunk(new byte[4096]);
                client.UploadNextVideoFileChunk(new byte[904]);
                client.UploadNextVideoPreviewFileChunk(new byte[300]);

                Assert.Equal("element-1", client.FinalizeSharedElementUploading());
            }

            // Asserted after client and host are disposed, on the shared instance the host used.
            Assert.Equal(new[] { "Bathroom tour:5000+300" }, service.Uploads);
        }

        [Fact]
        public void PanoramaIsUploadedInItsSessionAndListedAfterwards()
        {
            PublishingStandIn service = new PublishingStandIn();
            using (Server server = new Server(service, typeof(IUserPanoramaService)))
            using (DisposableUserPanoramaServiceClient client = new DisposableUserPanoramaServiceClient(server.Endpoint<IUserPanoramaService>()))
            {
                client.BeginSession();
                client.StartPanoramaUploading(new PanoramaInfo { Name = "Kitchen 360", Guid = Guid.NewGuid(), RenderQuality = RenderQuality.High });
                client.UploadNextPanoramaFileChunk(new byte[2048]);
                client.FinalizeSharedElementUploading();

                // Listing within the same session shows the upload finalized above, with 2048 file
                // bytes and no preview.
                Assert.Equal(new[] { "Kitchen 360:2048+0" }, client.GetUserPanoramas().Select(p => p.Name));
                client.EndSession();
            }
        }

        [Fact]
        public void ProjectIsUploadedWithItsPreviewAndARefusedChunkFaultsOnlyThatSession()
        {
            PublishingStandIn service = new PublishingStandIn();
            using (Server server = new Server(service, typeof(IUserProjectService)))
            {
                using (DisposableUserProjectServiceClient client = new DisposableUserProjectServiceClient(server.Endpoint<IUserProjectService>()))
                {
                    client.StartProjectUploading(new ProjectInfo { Name = "Flat 3", RelativeProjectPath = "Projects\\Flat 3", RenderQuality = RenderQuality.Medium });
                    client.UploadNextProjectFileChunk(new byte[1000]);
                    client.UploadNextPprojectPreviewFileChunk(new byte[10]);
                    client.FinalizeSharedElementUploading();
                }

                // Changed between the two client sessions. The host keeps serving the same
                // instance, so the second session sees the refusal.
                service.Permission = ServiceErrorCodes.DISK_SPACE_IS_FULL;
                using (DisposableUserProjectServiceClient client = new DisposableUserProjectServiceClient(server.Endpoint<IUserProjectService>()))
                {
                    client.StartProjectUploading(new ProjectInfo { Name = "Flat 4", RenderQuality = RenderQuality.Medium });
                    // The start call still succeeds because only File checks the disk space; the
                    // first file chunk is the one refused.
                    Assert.ThrowsAny<FaultException>(() => client.UploadNextProjectFileChunk(new byte[1000]));
                }
            }

            // Only the first session's upload was finalized; the refused one never reached
            // FinalizeSharedElementUploading.
            Assert.Equal(new[] { "Flat 3:1000+10" }, service.Uploads);
        }
    }
}
