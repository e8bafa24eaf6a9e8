/*
 * Starts the framework once per test run the way the viewer does, then checks what the start
 * relies on. The tests cover settings written and read back, the skin fallback, an edition loading
 * the tests assembly as its only module, module properties kept across a save, an archive round
 * trip, undo and redo of a cumulative command, and the errors log. The assembly attribute names
 * TestModule as this assembly's module, so the framework can create it from the copy the static
 * constructor puts in the program folder's Modules. All tests share Framework.Instance and Get, so
 * the collection attribute runs them one after another with the other tests of
 * FrameworkCollection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Descriptor;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Xunit;

[assembly: ModuleType(typeof(Program.Tests.PritezaFramework.TestModule))]

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The tests assembly as a module: the edition names it, ModuleManager loads it from the modules folder.
	/// </summary>
	public class TestModule : AbstractModule
	{
		/// <summary>
		/// The GUID, version and lowercased location make up the descriptor that LoadViewerEdition
		/// writes into the edition file and compares against.
		/// </summary>
		public TestModule()
			: base(new Guid("{6a1c2f4e-0d3b-4c55-9a7e-2b8f1d0c9e11}"), new Version(1, 0), typeof(TestModule).Assembly.Location.ToLowerInvariant())
		{
			DisplayName = "TestModule";
		}

		public TestModuleProperties Properties { get; } = new TestModuleProperties();

		protected override void Initialize(IFramework framework)
		{
			// The form is registered with id 1, is later found under the key form_1 and becomes
			// the edition's main form.
			FormResources.Add(new Form(), this, 1, "Main form", "the edition's main form");
			// Registering Properties lets the settings save Zoom and hand it back when the edition
			// is loaded.
			PropertiesResources.Add(Properties, false, this, 1, "TestModule properties", "");
			// The signature string is the key by which the operation manager later runs the
			// operation; the call returns DisplayName.
			Get.OperationManager.Register(new Operation("string TestModule::Name(void)", args => DisplayName, ""));
		}
	}

	public class TestModuleProperties
	{
		public int Zoom { get; set; }
	}

	[Collection(FrameworkCollection.Name)]
	public class FrameworkStartTests
	{
		/// <summary>
		/// A fresh folder per run holds the settings files and user data, so runs do not read each
		/// other's saved values.
		/// </summary>
		private static readonly string folder = Path.Combine(Path.GetTempPath(), "FrameworkStartTests-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// The program folder is the folder of the tests assembly; ViewerEdition.xml is read from
		/// it.
		/// </summary>
		private static readonly string programFolder = Path.GetDirectoryName(typeof(TestModule).Assembly.Location);

		/// <summary>
		/// As the viewer's start: the framework's settings read from ViewerSettings.xml, the program folder the one
		/// of the tests (with the viewer's Skin folder; the module copied to its Modules), the tile database left out.
		/// </summary>
		static FrameworkStartTests()
		{
			Directory.CreateDirectory(Path.Combine(programFolder, "Modules"));
			Directory.CreateDirectory(Path.Combine(folder, "UserData"));
			// Overwriting lets a later run copy over the file an earlier run left.
			File.Copy(typeof(TestModule).Assembly.Location, Path.Combine(programFolder, "Modules", Path.GetFileName(typeof(TestModule).Assembly.Location)), true);
			// The settings file gives only the user data folder; everything else starts from
			// defaults.
			File.WriteAllText(Path.Combine(folder, "ViewerSettings.xml"), "<Priteza-settings><user-settings user-id=\"default_user\"><userdata-folder>"
				+ Path.Combine(folder, "UserData") + "</userdata-folder></user-settings></Priteza-settings>");
			// Turned off so the start skips the tile database.
			Framework.Instance.InitConfiguration.DB_TilesAdapter_Init = false;
			// Settings are initialised before the skin, because InitSkin takes its choice from the
			// current user settings.
			Framework.Instance.PritezaSettings.Initialize(Path.Combine(folder, "ViewerSettings.xml"), programFolder);
			Get.SkinManager.InitSkin(null, null);
		}

		[Fact]
		public void SettingsAreReadBackFromTheFileUnderTheNamesTheyWereWrittenWith()
		{
			string file = Path.Combine(folder, "settings.xml");
			PritezaSettings settings = new PritezaSettings();
			settings.Initialize(file, folder);
			// A fresh settings file yields this default colour; it is changed next, so the reread
			// proves that the stored value was used.
			Assert.Equal(Color.FromArgb(76, 169, 169, 169), settings.CurrentUserSettings.MuralBuildingMaterialSolidColor);
			settings.CurrentUserSettings.MuralBuildingMaterialSolidColor = Color.FromArgb(10, 20, 30, 40);
			settings.CurrentUserSettings.CurrentLanguage = "German";
			settings.CurrentUserSettings.CurrentName = "Anna";
			settings.ActivationCode = "CODE-1";
			settings.ProjectsPath = Path.Combine(folder, "Projects");
			settings.SaveSettings(false);

			// A second instance reading the same file shows the values came from disk rather than
			// from memory.
			PritezaSettings reread = new PritezaSettings();
			reread.Initialize(file, folder);
			Assert.Equal(Color.FromArgb(10, 20, 30, 40), reread.CurrentUserSettings.MuralBuildingMaterialSolidColor);
			Assert.Equal("German", reread.CurrentUserSettings.CurrentLanguage);
			Assert.Equal("Anna", reread.CurrentUserSettings.CurrentName);
			Assert.Equal("CODE-1", reread.ActivationCode);
			Assert.Equal(Path.Combine(folder, "Projects"), reread.ProjectsPath);
			// LightGetSettingsLanguage reads the language straight from the file, without a
			// settings object.
			Assert.Equal("German", Framework.Instance.LightGetSettingsLanguage(file));
			XmlDocument codes = new XmlDocument();
			// The user name is also stored in settings-codes.xml beside the settings file.
			codes.Load(Path.Combine(folder, "settings-codes.xml"));
			Assert.Equal("Anna", codes.DocumentElement["current-user-name"].InnerText);
		}

		[Fact]
		public void SkinFallsBackToTheDefaultWhenTheNamedSkinIsMissing()
		{
			Get.PritezaSettings.CurrentUserSettings.CurrentSkin = new SkinDescriptor(new Version("0.1"), "NoSuchSkin");
			// With no current skin, InitSkin has to pick one from the settings; a name with no
			// skin behind it gives DefaultSkin.
			Get.SkinManager.Skin = null;
			Get.SkinManager.InitSkin(null, null);

			Assert.IsType<DefaultSkin>(Get.SkinManager.Skin);
		}

		/// <summary>
		/// The viewer's edition file with the tests module in place of its modules (whose module classes are not built yet).
		/// </summary>
		private static TestModule LoadViewerEdition()
		{
			// The module's own descriptor string replaces one module entry of the viewer's
			// edition, and the other entry is removed, so the edition names only this assembly.
			string moduleId = new TestModule().Descriptor.ToString();
			string edition = File.ReadAllText(Path.Combine(programFolder, "ViewerEdition.xml"))
				.Replace("[melnenix.dll][1.0][f578f6d5-2f64-4982-b6d7-a4ac00569ee7]", moduleId)
				.Replace("<module id=\"[leveleditor.dll][1.0][3e34acdd-56ed-455e-81c7-0012e58a18ac]\" />", "");
			string editionFile = Path.Combine(folder, "ViewerEdition.xml");
			File.WriteAllText(editionFile, edition);

			// Pointing the edition descriptor at the rewritten copy makes LoadEdition read it
			// instead of the program folder's file.
			Get.PritezaSettings.CurrentUserSettings.OverrideEditionDescriptor("[" + editionFile + "][0.0][00000000-0000-0000-0000-000000000000]");
			Framework.Instance.LoadEdition();
			// Single fails unless exactly one module loaded, and the cast checks that it is a
			// TestModule.
			return (TestModule)Assert.Single(Get.EditionManager.CurrentEdtion.Modules);
		}

		[Fact]
		public void ViewerEditionLoadsItsModuleAndMainFormAndTheModuleSignatureIsCalled()
		{
			TestModule module = LoadViewerEdition();

			Assert.Equal(new TestModule().Descriptor.ToString(), module.Descriptor.ToString());
			Assert.Same(module.FormResources["form_1"].Form, Get.EditionManager.CurrentEdtion.MainForm);
			// This version text comes from the edition file.
			Assert.Equal("Viewer 1.0", Get.EditionManager.CurrentEdtion.Version);
			Assert.Equal("TestModule", Get.OperationManager.Execute("string TestModule::Name(void)"));
			Assert.Same(SanitaryObjectTypeManager.Instance, ExternalManagers.SanitaryObjectTypeManager);
			Assert.IsType<VariationSerializerManager>(ExternalManagers.VariationsManager);
		}

		[Fact]
		public void ModulePropertiesAreSavedWithTheSettingsAndRestoredWhenTheEditionIsLoaded()
		{
			TestModule module = LoadViewerEdition();
			// Zoom is saved as 7 and then set to 1, so only a restore from the file can bring 7
			// back.
			module.Properties.Zoom = 7;
			Get.PritezaSettings.SaveSettings(true);
			module.Properties.Zoom = 1;

			// Reading the saved file again replaces the settings held in memory with what was
			// written.
			Get.PritezaSettings.Initialize(Get.PritezaSettings.PathToSettingsFile, programFolder);
			// Forms and modules that earlier tests of the process made listen to the same events: while the test's
			// edition is loaded, the settings alone hear it, as at a start with the test's module only.
			var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			var editionLoaded = typeof(global::Priteza.Framework.Edition.EditionManager).GetField("EditionLoadedEvent", flags);
			var propertiesLoaded = Get.PritezaSettings.CurrentUserSettings.GetType().GetField("OnModulePropertiesLoaded", flags);
			object listeners = editionLoaded.GetValue(Get.EditionManager), propertiesListeners = propertiesLoaded.GetValue(Get.PritezaSettings.CurrentUserSettings);
			// Only LoadModuleProperties listens for the firing below. The finally block puts the
			// saved listeners back so later tests see the events as before. The private field
			// names are looked up by reflection, so renaming those fields breaks this test.
			editionLoaded.SetValue(Get.EditionManager, (global::Priteza.Framework.Edition.EditionLoadedDelegate)Get.PritezaSettings.CurrentUserSettings.LoadModuleProperties);
			propertiesLoaded.SetValue(Get.PritezaSettings.CurrentUserSettings, null);
			try
			{
				Get.EditionManager.FireEditionLoadedEvent();
			}
			finally
			{
				editionLoaded.SetValue(Get.EditionManager, listeners);
				propertiesLoaded.SetValue(Get.PritezaSettings.CurrentUserSettings, propertiesListeners);
			}

			Assert.Equal(7, module.Properties.Zoom);
		}

		private class FolderProperties
		{
			public string Folder { get; set; }
		}

		[Fact]
		public void TextPropertyWithoutADefaultIsRestoredFromTheArchive()
		{
			// A serializer round trip through an archive node has to bring back a string property
			// that has no default value.
			var node = global::Priteza.Framework.Archive.Serializer.GetInstance().ToArchiveNode(new FolderProperties { Folder = "/data/logos" }, "properties");
			FolderProperties read = new FolderProperties();
			global::Priteza.Framework.Archive.Serializer.GetInstance().InitObject(read, node);
			Assert.Equal("/data/logos", read.Folder);
		}

		[Fact]
		public void CumulativeCommandIsUndoneInReverseOrderAndRedone()
		{
			List<string> log = new List<string>();
			// Trace: Do runs a then b; Undo reverses them as b then a; Redo runs a then b again,
			// after which undo is possible and redo is not.
			CumulativeCommand cumulative = new CumulativeCommand("both");
			cumulative.Add(new LoggingCommand(log, "a"));
			cumulative.Add(new LoggingCommand(log, "b"));
			CommandProcessor processor = new CommandProcessor();

			processor.Do(cumulative, false);
			processor.Undo(false);
			Assert.True(processor.CanRedo());
			processor.Redo(false);

			Assert.Equal(new[] { "do a", "do b", "undo b", "undo a", "do a", "do b" }, log);
			Assert.True(processor.CanUndo());
			Assert.False(processor.CanRedo());
		}

		[Fact]
		public void UnhandledExceptionIsReportedToTheErrorsLog()
		{
			// The handler is called directly with a made-up exception instead of letting one
			// escape.
			Framework.OnUnhandledExceptionOccured(this, new UnhandledExceptionEventArgs(new InvalidOperationException("broken on purpose"), false));

			// The log is named from the settings at the first report of the process (which may precede these tests).
			string log = File.ReadAllText((string)typeof(ErrorManager).GetField("_errorsLogFilename", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ErrorManager.Instance));
			// Entries carry "LOCATION:" with the executable's name, followed by the exception's
			// message.
			Assert.Contains("LOCATION: " + Path.GetFileNameWithoutExtension(Application.ExecutablePath) + "::UnhandledException", log);
			Assert.Contains("broken on purpose", log);
		}

		private class LoggingCommand : Command
		{
			private readonly List<string> log;
			private readonly string name;

			public LoggingCommand(List<string> log, string name)
			{
				this.log = log;
				this.name = name;
			}

			/// <summary>
			/// Each run returns a new undo command tied to this command, which the processor keeps
			/// for Undo.
			/// </summary>
			protected override Command DoCommand()
			{
				log.Add("do " + name);
				return new UndoLogging(this);
			}

			private class UndoLogging : UndoCommand
			{
				private readonly LoggingCommand done;

				public UndoLogging(LoggingCommand done)
					: base(done)
				{
					this.done = done;
				}

				protected override void DoUndo()
				{
					// Writes through the done command's log, so do and undo entries land in one
					// list in order.
					done.log.Add("undo " + done.name);
				}
			}
		}
	}
}
