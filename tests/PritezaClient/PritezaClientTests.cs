/*
 * Runs the PritezaClient module, loaded through the module manager, against a local test server,
 * m_server, whose port the settings point at. The constructor saves the six network settings it
 * changes, and Dispose restores them, stops the server and removes the temp folder, so every test
 * starts from the same settings. Project tests go through NetworkProjectOperation: upload, preview
 * sync, load, close, delete, and a project that another user holds. Update, licence, price and
 * upload tests call the module's operations by their signature strings through OperationManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Priteza.CommonInternet.TransferData;
using Priteza.Datamodel.Drametro;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Settings;
using Priteza.InternetUpdate;
using Priteza.MiroTo.ProjectBrowser;
using Priteza.Web.Services.Model;
using SanitaryBrowser;
using Xunit;
using Version = Priteza.CommonInternet.TransferData.Version;

namespace Program.Tests.PritezaClient
{
	/// <summary>
	/// The PritezaClient module as the module manager creates it, its operations called as the program's parts call
	/// them, against the PriteZa Server stand-in that the settings name.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class PritezaClientTests : IDisposable
	{
		/// <summary>
		/// A unique folder for each test instance holds the local projects, the network mirror and
		/// the catalogues.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "PritezaClientTests-" + Guid.NewGuid().ToString("N"));
		private readonly PritezaServerStandIn m_server = new PritezaServerStandIn();
		/// <summary>
		/// The original setting values. Dispose casts them back by index, so the order must match
		/// the array built in the constructor.
		/// </summary>
		private readonly object[] m_saved;

		public PritezaClientTests()
		{
			// The descriptor gives the module assembly's path, a version and an ID in brackets.
			// GetModule must return the module's own type.
			string descriptor = "[" + typeof(global::Priteza.PritezaClient.ModuleImpl).Assembly.Location + "][1.0][{6c1f4e2a-8b3d-4f7e-9a51-2d0c7b94e613}]";
			Assert.IsType<global::Priteza.PritezaClient.ModuleImpl>(Get.ModuleManager.GetModule(descriptor));
			PritezaSettings settings = Get.PritezaSettings;
			// The values are read before any setting is changed, so Dispose can restore what other
			// tests see.
			m_saved = new object[] { settings.EnableUseNetworkUpdateServer, settings.NetworkServerProtocol, settings.NetworkServerAddress, settings.NetworkServerPort, settings.NetworkProjectsPath, settings.NetworkSynchronizationSaniPrices };
			settings.EnableUseNetworkUpdateServer = true;
			settings.NetworkServerProtocol = "tcp";
			settings.NetworkServerAddress = "127.0.0.1";
			// The client reaches m_server over TCP on the loopback address.
			settings.NetworkServerPort = m_server.Port;
			settings.NetworkProjectsPath = Path.Combine(m_folder, "Network");
			// The network projects folder must exist before previews or projects are written into
			// it.
			Directory.CreateDirectory(settings.NetworkProjectsPath);
		}

		public void Dispose()
		{
			PritezaSettings settings = Get.PritezaSettings;
			settings.EnableUseNetworkUpdateServer = (bool)m_saved[0];
			settings.NetworkServerProtocol = (string)m_saved[1];
			settings.NetworkServerAddress = (string)m_saved[2];
			settings.NetworkServerPort = (int)m_saved[3];
			settings.NetworkProjectsPath = (string)m_saved[4];
			settings.NetworkSynchronizationSaniPrices = (bool)m_saved[5];
			m_server.Dispose();
			Directory.Delete(m_folder, true);
		}

		private ProjectRecord NetworkProject(string name)
		{
			// Network projects sit under the team folder Team inside NetworkProjectsPath, and the
			// server paths below mirror this as Team\name.
			return new ProjectRecord(name) { ProjectFolder = Path.Combine(Get.PritezaSettings.NetworkProjectsPath, "Team", name) };
		}

		private void OnServer(string path, string content)
		{
			// Puts content straight into the server's Projects area, as if another user had
			// uploaded it.
			m_server.WriteFile("Projects", path, System.Text.Encoding.UTF8.GetBytes(content), false);
		}

		[Fact]
		public void AProjectIsUploadedListedDownloadedAndDeleted()
		{
			string local = Path.Combine(m_folder, "Local", "Bath");
			Directory.CreateDirectory(Path.Combine(local, "Data"));
			File.WriteAllText(Path.Combine(local, "Bath.vpr"), "bath v1");
			File.WriteAllText(Path.Combine(local, "preview.jpg"), "picture");
			File.WriteAllText(Path.Combine(local, "Data", "room.bin"), "room");

			// The whole folder tree is sent, so the nested Data file also appears on the server.
			NetworkProjectOperation.SendProjectToServer(new ProjectRecord("Bath") { ProjectFolder = local }, null, "Team", false);
			Assert.Equal("room", File.ReadAllText(m_server.Local("Projects", "Team\\Bath\\Data\\room.bin")));

			// Listed in the network projects folder as the project browser shows it: the preview, the project not loaded.
			NetworkProjectOperation.SynchronizeProjectPreviews(Get.PritezaSettings.NetworkProjectsPath);
			ProjectRecord project = NetworkProject("Bath");
			// The preview sync brings down preview.jpg without the project files.
			Assert.Equal("picture", File.ReadAllText(Path.Combine(project.ProjectFolder, "preview.jpg")));
			Assert.False(NetworkProjectOperation.IsLoadedProject(project));

			// Opening downloads it and holds it open on the server.
			Assert.True(NetworkProjectOperation.TryLoadProject(project));
			Assert.Equal("bath v1", File.ReadAllText(Path.Combine(project.ProjectFolder, "Bath.vpr")));
			Assert.Equal("room", File.ReadAllText(Path.Combine(project.ProjectFolder, "Data", "room.bin")));
			// Opened is keyed by the server-side path, and loading registers the project there.
			Assert.True(m_server.Opened.ContainsKey("Team\\Bath"));

			NetworkProjectOperation.CloseProject(project);
			// Deleting comes after closing, and it removes the server's folder.
			Assert.True(NetworkProjectOperation.DeleteProject(project));
			Assert.False(Directory.Exists(m_server.Local("Projects", "Team\\Bath")));
			// The local copy is removed only when deleted projects are synchronized.
			NetworkProjectOperation.SynchronizeDeletedProjects();
			Assert.False(Directory.Exists(project.ProjectFolder));
		}

		[Fact]
		public void AProjectSavedInANetworkSubfolderIsUploadedIntoThatSubfolder()
		{
			ProjectRecord project = NetworkProject("Hall");
			Directory.CreateDirectory(project.ProjectFolder);
			// ProjectFileName points to Hall.vpr inside the project folder, as the server path
			// below confirms.
			File.WriteAllText(project.ProjectFileName, "hall");

			// The folder's place under Team decides where the project lands on the server.
			Assert.True(NetworkProjectOperation.UploadProject(project));
			Assert.Equal("hall", File.ReadAllText(m_server.Local("Projects", "Team\\Hall\\Hall.vpr")));
		}

		[Fact]
		public void AnOutdatedCopyIsDownloadedAgainAndAProjectThatAnotherUserHoldsStaysClosed()
		{
			ProjectRecord project = NetworkProject("Kitchen");
			Directory.CreateDirectory(project.ProjectFolder);
			File.WriteAllText(project.ProjectFileName, "kitchen v1");
			// The server holds newer content than the local copy.
			OnServer("Team\\Kitchen\\Kitchen.vpr", "kitchen v2");

			// Loading replaces the outdated local file with the server's version.
			Assert.True(NetworkProjectOperation.TryLoadProject(project));
			Assert.Equal("kitchen v2", File.ReadAllText(Path.Combine(project.ProjectFolder, "Kitchen.vpr")));
			NetworkProjectOperation.CloseProject(project);

			// Once the project is marked open by another account, it can neither be modified nor
			// opened.
			m_server.Opened["Team\\Kitchen"] = "OFFICE\\other";
			Assert.False(NetworkProjectOperation.CanModifyProject(project));
			Assert.False(NetworkProjectOperation.OpenProject(project));
		}

		/// <summary>
		/// Sanitary databases TST and OLD (Drametro, version 2024.3) installed; no tile catalogue and no material library.
		/// </summary>
		private void InstallSanitaryDatabases()
		{
			string root = Path.Combine(m_folder, "Sanitary");
			foreach (string brand in new[] { "TST", "OLD" })
			{
				Directory.CreateDirectory(Path.Combine(root, brand));
				// ModellVersion and BestandsVersion give the installed version that server updates
				// are compared with.
				File.WriteAllText(Path.Combine(root, brand, brand + "_Var.xml"), "<VAR><Info><ModellVersion>3</ModellVersion><BestandsVersion>2024</BestandsVersion></Info>"
					+ "<Hersteller><Hersteller_ID>" + brand + "</Hersteller_ID><Name>Brand " + brand + "</Name></Hersteller></VAR>");
				File.WriteAllText(Path.Combine(root, brand, brand + "_Geo.xml"), "<GEO/>");
			}
			DrametroDBManager.Initialise(root);
			// The sanitary database starts empty, and the IDM database reads the same root.
			global::Priteza.Framework.DB.Sani.SaniDBManager.InitialiseEmpty("English");
			global::Priteza.Framework.DB.IDM.IDMDbManager.Initialise(root, "English");
			// No tile catalogue and no material library, as the framework starts without them.
			Get.TileDBManager.InitializeAdapter(new global::Priteza.Framework.DB.Tile.DummyTileDBAdapter());
			// The material library may already be set up by an earlier test that shares the
			// framework, so it is initialised only when it is missing.
			if (!global::Priteza.Framework.DB.MaterialLibrary.MaterialLibraryDBManager.IsInitialised())
			{
				global::Priteza.Framework.DB.MaterialLibrary.MaterialLibraryDBManager.InitialiseEmpty("English");
			}
		}

		[Fact]
		public void TheCountAndTheListsOfNewUpdatesCompareTheServersUpdatesWithWhatIsInstalled()
		{
			InstallSanitaryDatabases();
			// The server offers four updates: TST newer than installed, OLD equal to installed,
			// NEW for a brand that is not installed, and an application update with a very high
			// version.
			m_server.Updates.AddRange(new[]
			{
				new UpdateItem { BrandID = "TST", Name = "Brand TST 2025", Type = VersionType.Sani, Version = new Version(2025, 1) },
				new UpdateItem { BrandID = "OLD", Name = "Brand OLD 2024", Type = VersionType.Sani, Version = new Version(2024, 3) },
				new UpdateItem { BrandID = "NEW", Name = "Brand NEW", Type = VersionType.Sani, Version = new Version(2025, 1) },
				new UpdateItem { BrandID = VersionManager.GetPritezaVersionInfo().ID, Name = "PriteZa next", Type = VersionType.Application, Version = new Version(9999, 1) },
			});

			// Only TST is listed, because OLD is not newer and NEW is not installed.
			Assert.Equal(new[] { "Brand TST 2025" }, (List<string>)Get.OperationManager.Execute("void PritezaClient::GetListAvaiblableSaniUpdates()", null));
			// The count is not limited to the sanitary list: two of the four items count.
			Assert.Equal(2, (int)Get.OperationManager.Execute("void PritezaClient::GetCountAvaiblableNewUpdates()", null));
		}

		/// <summary>
		/// With the server down the lists and the count of new updates answer null, as the module's project calls do.
		/// </summary>
		[Fact]
		public void WithTheServerDownTheUpdatesAnswerNull()
		{
			InstallSanitaryDatabases();
			// Port 0 gets a free port. Stopping the listener leaves that port closed, so the
			// client's connection is refused.
			var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			closed.Start();
			Get.PritezaSettings.NetworkServerPort = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();

			// The tile list also answers null, even though no tile catalogue is installed.
			Assert.Null(Get.OperationManager.Execute("void PritezaClient::GetListAvaiblableTileUpdates()", null));
			Assert.Null(Get.OperationManager.Execute("void PritezaClient::GetListAvaiblableSaniUpdates()", null));
			Assert.Null(Get.OperationManager.Execute("void PritezaClient::GetCountAvaiblableNewUpdates()", null));
		}

		/// <summary>
		/// The customer as the callers pass it (this build makes none: its hardware id is a licence code).
		/// </summary>
		[Fact]
		public void ATrialALoginAndTheSoftwareDongleAreRefused()
		{
			// The customer data passed to the calls, with every add-on switched off.
			CustomerInformation customer = new CustomerInformation("C-17", "HW-1", "UHW-1", "Ann", "Tiles Ltd", "ann@example.org", "de-DE", "DE", "123", false,
				"Linux", "PriteZa", "PriteZa", "2025.1.0.0", "build", "session-1", new PritezaAddOns(false, false, false, false, false));

			// The refused trial comes back as an InvalidOperationException whose message says so.
			InvalidOperationException trial = Assert.Throws<InvalidOperationException>(() =>
				Get.OperationManager.Execute("void PritezaClient::CanRunTrialApplication(CustomerInfo)", customer, "TRIAL-1"));
			Assert.Contains("refuses the trial", trial.Message);
			// A refused login returns a LoginInfo that carries an error code; it does not throw.
			LoginInfo login = (LoginInfo)Get.OperationManager.Execute("void PritezaClient::LoginOnPriteza360(CustomerInfo)", customer);
			Assert.Equal(LoginInfo.ERROR_InvalidLoginOrPassword, login.ErrorCode);
			// m_server records each call it receives, and exactly these two arrived, in this
			// order.
			Assert.Equal(new[] { "CanRunTrialApplication TRIAL-1", "Login C-17" }, m_server.Calls);
			// Any answer but null leaves the software dongle invalid.
			Assert.NotNull(Get.OperationManager.Execute("void PritezaClient::CheckSoftwareDongle()"));
		}

		[Fact]
		public void APriceChangedHereGoesToTheServer()
		{
			// Price sync runs only with this setting on. Dispose restores the setting.
			Get.PritezaSettings.NetworkSynchronizationSaniPrices = true;

			Assert.True(PriceSyncHelper.UpdateSaniPrice2("TST", "7", "WB-600", (float)12.5));
			// The price appears in the recorded call formatted in the current culture, so the
			// expected text is built the same way.
			Assert.Contains("UpdateSaniPrice TST 7 WB-600 " + 12.5f.ToString(CultureInfo.CurrentCulture), m_server.Calls);
		}


		/// <summary>
		/// A setup larger than one chunk arrives whole and is distributed as a new update of its database; a cancelled
		/// upload leaves nothing.
		/// </summary>
		[Fact]
		public void ADatabaseSetupIsUploadedInChunksAndDistributed()
		{
			InstallSanitaryDatabases();
			string setup = Path.Combine(m_folder, "TST_Sani_Setup_2025_1_1.visdb");
			// A seeded Random gives the same content on every run.
			byte[] content = new byte[2500000];
			new Random(3).NextBytes(content);
			File.WriteAllBytes(setup, content);
			// The bar's Maximum is 100, and it must stand at 100 when the upload ends.
			System.Windows.Forms.ProgressBar progress = new System.Windows.Forms.ProgressBar { Maximum = 100 };

			Assert.True((bool)Get.OperationManager.Execute("void PritezaClient::UploadDatabaseSetup(string, string)", setup, "TST", VersionType.SanitaryObjectSetup,
				"Brand TST", new Version(2025, 1), progress, new System.Threading.CancellationTokenSource()));
			Assert.Equal(content, File.ReadAllBytes(m_server.Local("Updates", "TST_Sani_Setup_2025_1_1.visdb")));
			Assert.Equal(100, progress.Value);
			// The upload adds exactly one update item, with the setup's brand, its type and its
			// full byte size.
			UpdateItem distributed = Assert.Single(m_server.Updates);
			Assert.Equal("TST", distributed.BrandID);
			Assert.Equal(VersionType.SanitaryObjectSetup, distributed.Type);
			Assert.Equal(content.Length, distributed.Size);
			// The new update is now listed among the available sanitary updates under the name
			// given to the upload.
			Assert.Equal(new[] { "Brand TST" }, (List<string>)Get.OperationManager.Execute("void PritezaClient::GetListAvaiblableSaniUpdates()", null));

			string later = Path.Combine(m_folder, "TST_Sani_Setup_2025_2_1.visdb");
			File.WriteAllBytes(later, content);
			System.Threading.CancellationTokenSource cancelled = new System.Threading.CancellationTokenSource();
			// The token is cancelled before the call, so the upload returns false, writes no file
			// and adds no update.
			cancelled.Cancel();
			Assert.False((bool)Get.OperationManager.Execute("void PritezaClient::UploadDatabaseSetup(string, string)", later, "TST", VersionType.SanitaryObjectSetup,
				"Brand TST", new Version(2025, 2), progress, cancelled));
			Assert.False(File.Exists(m_server.Local("Updates", "TST_Sani_Setup_2025_2_1.visdb")));
			Assert.Single(m_server.Updates);
		}
	}
}
