/*
 * Drives the internet update module against a temporary folder. Each test instance makes its own
 * folder, starts the framework's settings in it, and points the user data path and the update
 * storage there; Dispose deletes the folder again. One test serves update items through a request
 * handler on a local URL and checks which items are offered and listed. Another downloads an item
 * from a local HTTP listener and keeps it as a local item, and a third checks the error reported
 * for an item with no URL. Settings are started in the constructor, before any update code runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework;
using Priteza.Datamodel.Drametro;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Edition;
using Priteza.Framework.Settings;
using Priteza.InternetUpdate;
using Priteza.ItemProcessor;
using Program.Tests.CommonInternet;
using Xunit;
using Version = Priteza.CommonInternet.TransferData.Version;

namespace Program.Tests.InternetUpdate
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, which keeps them from changing the
    /// shared framework instance and the static storage path at the same time.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class InternetUpdateTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets a fresh folder.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "InternetUpdateTests-" + Guid.NewGuid().ToString("N"));

        public InternetUpdateTests()
        {
            Directory.CreateDirectory(m_folder);
            StartSettings(Path.Combine(m_folder, "ViewerSettings.xml"));
            Get.PritezaSettings.UserDataPath = m_folder;
            // StoragePath is static, so every test sets it again to its own folder.
            LocalUpdateItem.StoragePath = Path.Combine(m_folder, "InternetUpdates");
        }

        public void Dispose()
        {
            // A framework made without its constructor is not left to the other tests.
            if (Framework.Instance.UIManager == null)
            {
                // Clears the static field holding the instance that StartSettings put there.
                typeof(Framework).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            }
            // The folder is deleted together with everything the test wrote into it.
            Directory.Delete(m_folder, true);
        }

        /// <summary>
        /// The update module reads only the framework's settings. Where the framework cannot be made here
        /// (its constructor needs GDI, and the product version a year-stamped assembly version), one made
        /// without its constructor, holding the settings and the edition manager they use, takes its place.
        /// </summary>
        private static void StartSettings(string file)
        {
            try
            {
                // This is the normal path; if it throws for any reason, a framework is put
                // together by hand below.
                Framework.Instance.PritezaSettings.Initialize(file, Path.GetDirectoryName(file));
                return;
            }
            catch (Exception)
            {
            }

            // GetUninitializedObject runs no constructor, so every field stays at its default
            // unless it is set here.
            Framework framework = (Framework)FormatterServices.GetUninitializedObject(typeof(Framework));
            typeof(Framework).GetField("pritezaSettings", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(framework, new PritezaSettings());
            typeof(Framework).GetField("editionManager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(framework,
                Activator.CreateInstance(typeof(EditionManager), true));
            // The hand-made framework is stored in the static instance field, where Dispose later
            // looks for it.
            typeof(Framework).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, framework);
            try
            {
                // Without an assembly version the product version cannot be worked out: the user's
                // settings are bound by then.
                framework.PritezaSettings.Initialize(file, Path.GetDirectoryName(file));
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        private static UpdateItem Item(long id, string name, VersionType type, string url)
        {
            // Size 6 matches the six bytes the download test's server sends.
            return new UpdateItem { ID = id, Name = name, Type = type, Version = new Version(2025, 1), Size = 6, URL = url };
        }

        [Fact]
        public void UpdatesOfferedByTheServerAreListedWithoutTheIgnoredOnes()
        {
            // The handler fills this with the names of the versions the client sent.
            List<VersionInfo> sent = null;
            using (SoapStandIn server = new SoapStandIn((action, request) =>
            {
                // Elements are looked up, and the reply is written, in the namespace of the
                // request.
                XNamespace ns = request.Name.Namespace;
                XElement versions = request.Element(ns + "versions");
                sent = versions.Elements().Select(v => new VersionInfo(v.Element(ns + "Name").Value, null, VersionType.Unknown, null)).ToList();
                XDocument result = new XDocument();
                using (XmlWriter writer = result.CreateWriter())
                {
                    // The item list is serialized under a GetUpdateItemsResult root and wrapped in
                    // GetUpdateItemsResponse, both in the request's namespace.
                    new XmlSerializer(typeof(List<UpdateItem>), new XmlRootAttribute("GetUpdateItemsResult") { Namespace = ns.NamespaceName }).Serialize(writer, new List<UpdateItem>
                    {
                        Item(1, "PriteZa", VersionType.Application, "http://127.0.0.1/1.zip"),
                        Item(2, "Tiles Nord", VersionType.Tile, "http://127.0.0.1/2.zip"),
                        Item(3, "Tiles Sud", VersionType.Tile, "http://127.0.0.1/3.zip"),
                    });
                }
                return new XElement(ns + "GetUpdateItemsResponse", result.Root);
            }))
            {
                Get.PritezaSettings.WebServiceURL = server.Url;
                // Item 2 is ignored by name, so it must not show up in the list.
                IgnoreList.Instance.Add("Tiles Nord");

                // Only the installed application version is sent; the ignore list does not shorten
                // what is loaded, as the count of 3 below shows.
                List<LocalUpdateItem> offered = ItemManagerEx.LoadAvailableItems(new List<VersionInfo> { new VersionInfo("PriteZa", new Version(2024, 2), VersionType.Application, "PriteZa") }, false);

                // No sanitary database is installed.
                SaniDBManager.InitialiseEmpty("English");
                DrametroDBManager.Initialise(m_folder);
                IDMDbManager.Initialise(m_folder, "English");
                SelectingPage page = new SelectingPage();
                // ShowItems is private, so it is invoked by reflection, and the list view field is
                // read the same way.
                typeof(SelectingPage).GetMethod("ShowItems", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { offered });
                ListView list = (ListView)typeof(SelectingPage).GetField("m_listViewUpdates", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);

                Assert.Equal(new[] { "PriteZa" }, sent.Select(v => v.Name));
                Assert.Equal(3, offered.Count);
                // Items 1 and 3 remain; each row's Tag holds its LocalUpdateItem.
                Assert.Equal(new long[] { 1, 3 }, list.Items.Cast<ListViewItem>().Select(i => ((LocalUpdateItem)i.Tag).ID).OrderBy(i => i));
            }
        }

        [Fact]
        public void UpdateItemIsDownloadedFromTheServerAndKeptAsLocalItem()
        {
            // Binding to port 0 lets the system pick a free port; the probe is then stopped so the
            // HTTP listener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string host = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(host);
                server.Start();
                // The background thread answers one request only, with tiles! for the expected
                // path and wrong! for any other, so the file content shows which path was
                // requested.
                new Thread(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    byte[] body = Encoding.ASCII.GetBytes(context.Request.Url.AbsolutePath == "/files/tiles.zip" ? "tiles!" : "wrong!");
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.OutputStream.Close();
                }) { IsBackground = true }.Start();

                Downloader downloader = new Downloader();
                ManualResetEvent finished = new ManualResetEvent(false);
                List<string> log = new List<string>();
                // Each finished item logs its ID followed by done or by the error's message.
                downloader.ProcessItemCompleted += (sender, item, e) => log.Add(item.ID + (e.Error == null ? " done" : " " + e.Error.Message));
                downloader.ProcessTotalCompleted += (sender, e) => finished.Set();
                LocalUpdateItem update = new LocalUpdateItem(Item(7, "tiles", VersionType.Tile, host + "files/tiles.zip"));

                downloader.Start(new List<LocalUpdateItem> { update });

                // Waits up to 20 seconds for the whole download to end.
                Assert.True(finished.WaitOne(20000));
                Assert.Equal(new[] { "7 done" }, log);
                Assert.Equal("tiles!", File.ReadAllText(update.AbsoluteFileName));
                // The downloaded item is kept as a local item and loads back with its ID.
                Assert.Equal(7, ItemManager.LoadLocalItems().Single().ID);
            }
        }

        [Fact]
        public void UpdateItemWithoutUrlIsReportedAndTheDownloadEnds()
        {
            Directory.CreateDirectory(LocalUpdateItem.StoragePath);
            Downloader downloader = new Downloader();
            ManualResetEvent finished = new ManualResetEvent(false);
            List<string> log = new List<string>();
            downloader.ProcessItemCompleted += (sender, item, e) => log.Add(item.ID + (e.Error == null ? " done" : " " + e.Error.Message));
            downloader.ProcessTotalCompleted += (sender, e) => finished.Set();

            downloader.Start(new List<LocalUpdateItem> { new LocalUpdateItem(Item(8, "tiles", VersionType.Tile, "")) });

            Assert.True(finished.WaitOne(5000));
            // An empty URL fails the item with this message, and the whole download still reports
            // its end.
            Assert.Equal(new[] { "8 URL of the item is empty" }, log);
        }
    }
}
