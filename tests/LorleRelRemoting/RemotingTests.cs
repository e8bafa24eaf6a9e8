/*
 * Runs the designer's remoting server in the test domain and a viewer client in a second
 * AppDomain, which stands in for a separate process. The test drives the viewer through a proxy.
 * It checks the events each side logs while documents are sent, the viewer is closed and the
 * connection ends. It also checks that a viewer with an unusable address fails to register but can
 * still disconnect. Finally, it checks that a server given no configuration file fails with a
 * message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.LorleRel.Remoting;
using Xunit;

namespace Program.Tests.LorleRelRemoting
{
    public class RemotingTests
    {
        /// <summary>
        /// The viewer's configuration: its own IPC channel, and the host's SharedDocument at the
        /// address the host's embedded ipcs.xml publishes.
        /// </summary>
        private const string ViewerConfig = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <system.runtime.remoting>
    <application>
      <client>
        <wellknown type=""Priteza.LorleRel.Remoting.SharedDocument, LorleRelRemoting"" url=""ipc://PritezaLorleRelRemoting/SharedDocument.rem"" />
      </client>
      <channels>
        <channel ref=""ipc"" portName=""PritezaLorleRelViewerTest"">
          <serverProviders><formatter ref=""binary"" typeFilterLevel=""Full"" /></serverProviders>
          <clientProviders><formatter ref=""binary"" /></clientProviders>
        </channel>
      </channels>
    </application>
  </system.runtime.remoting>
</configuration>";

        /// <summary>
        /// The viewer side, in an application domain of its own (as in its own process), driven by the
        /// test through a proxy.
        /// </summary>
        public class Viewer : MarshalByRefObject
        {
            /// <summary>
            /// This is set by Connect, so Disconnect must be called only after Connect.
            /// </summary>
            private RemotingClient m_client;
            /// <summary>
            /// The log lives in the viewer's domain; the test reads it through Received, whose
            /// array is copied back by value.
            /// </summary>
            public readonly List<string> Log = new List<string>();

            /// <summary>
            /// The handlers are attached before Register, so events that arrive as soon as the
            /// client is registered are already logged.
            /// </summary>
            public bool Connect(string configFileName)
            {
                m_client = new RemotingClient();
                m_client.SendDocument += (s, e) =>
                {
                    Log.Add("show " + Path.GetFileName(e.PathToFile));
                    // The acknowledgement is what the designer sees as DocumentRecived, logged
                    // there as "received".
                    m_client.NotifyDocumentRecived();
                };
                m_client.CloseViewerReqested += (s, e) => Log.Add("close");
                m_client.HostClosingRequsted += (s, e) => Log.Add("host closing");
                // The result of Register is returned, so a failed configuration shows up as false
                // in the test.
                return m_client.Register(configFileName);
            }

            public void Disconnect()
            {
                m_client.Unregister();
            }

            public string[] Received()
            {
                return Log.ToArray();
            }
        }

        [Fact]
        public void DesignerSendsDocumentsToTheViewerAndHearsBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "RemotingTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string configFileName = Path.Combine(folder, "ipcc.xml");
            // Register takes a file name, so the viewer's configuration is written to disk first.
            File.WriteAllText(configFileName, ViewerConfig);
            string document = Path.Combine(folder, "kitchen.lorle");
            File.WriteAllText(document, "scene");
            List<string> designer = new List<string>();
            TransmitRemotingManager manager = new TransmitRemotingManager("viewer.exe");
            manager.ServerStarted += (s, e) => designer.Add("started");
            manager.ViewerConnected += (s, e) => designer.Add("connected");
            manager.DocumentRecived += (s, e) => designer.Add("received");
            manager.ViewerDisconnected += (s, e) => designer.Add("disconnected");
            // ApplicationBase is the test assembly's directory, so the new domain can load the
            // Viewer type and the assemblies it uses.
            AppDomain viewerDomain = AppDomain.CreateDomain("viewer", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(Viewer).Assembly.Location) });
            try
            {
                manager.StartServer();
                // This returns a transparent proxy; every call on viewer runs in the viewer's
                // domain.
                Viewer viewer = (Viewer)viewerDomain.CreateInstanceAndUnwrap(typeof(Viewer).Assembly.FullName, typeof(Viewer).FullName);

                Assert.True(viewer.Connect(configFileName));
                manager.SendDocument(document);
                // A path that does not exist must reach neither side: the logs below hold only one
                // "show" and one "received".
                manager.SendDocument(Path.Combine(folder, "missing.lorle"));
                manager.CloseViewer();
                // The viewer disconnects before the server stops, which the designer logs as
                // "disconnected".
                viewer.Disconnect();
                manager.StopServer();

                Assert.Equal(new[] { "show kitchen.lorle", "close" }, viewer.Received());
                // The designer's events must come in this order: start, connect, one receipt, then
                // disconnect.
                Assert.Equal(new[] { "started", "connected", "received", "disconnected" }, designer);
            }
            finally
            {
                // The domain is unloaded in finally, so a failed assertion still tears it down
                // before the folder is deleted.
                AppDomain.Unload(viewerDomain);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ViewerThatGotNoProxyForTheDesignerStillDisconnects()
        {
            string folder = Path.Combine(Path.GetTempPath(), "RemotingTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string configFileName = Path.Combine(folder, "ipcc.xml");
            // The designer's address names a scheme that no registered channel serves.
            File.WriteAllText(configFileName, ViewerConfig.Replace("ipc://PritezaLorleRelRemoting", "none://PritezaLorleRelRemoting"));
            AppDomain viewerDomain = AppDomain.CreateDomain("viewer", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(Viewer).Assembly.Location) });
            try
            {
                Viewer viewer = (Viewer)viewerDomain.CreateInstanceAndUnwrap(typeof(Viewer).Assembly.FullName, typeof(Viewer).FullName);

                // The address has no channel that serves it, so Register gives false.
                Assert.False(viewer.Connect(configFileName));
                // Disconnect must still succeed after a failed Register.
                viewer.Disconnect();
            }
            finally
            {
                AppDomain.Unload(viewerDomain);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RegisterWithoutConfigurationFailsWithAMessage()
        {
            RemotingServer server = new RemotingServer();
            List<string> failures = new List<string>();
            server.ConnectionFail += (s, e) => failures.Add(e.Message);

            // A path that does not exist fails registration rather than throwing.
            Assert.False(server.Register("/nonexistent/ipcs.xml"));

            // The handler gets the exact message, with a newline between the text and the path.
            Assert.Equal(new[] { "Configuration File does not exist by path:\n/nonexistent/ipcs.xml" }, failures);
            // No channel is left registered after the failure.
            Assert.False(server.CheckChannelRegistered());
        }
    }
}
