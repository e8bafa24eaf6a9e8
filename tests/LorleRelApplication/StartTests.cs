using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Archive;
using Priteza.Framework.Edition;
using Priteza.Framework.Module;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Xunit;

namespace Program.Tests.LorleRelApplication
{
	[Collection(FrameworkCollection.Name)]
	public class StartTests
	{
		private static readonly Type program = Type.GetType("LorleRelApplication.Program, LorleRelApplication", true);
		private static readonly string folder = Path.Combine(Path.GetTempPath(), "lorlerel-start-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// The start after the WPF splash (which Mono cannot show): the framework from ViewerSettings.xml with the
		/// viewer's flags, refused at the signature check as the licence rules want; then the module assemblies
		/// of the program folder created through their ModuleType attribute, each registering its signatures.
		/// Then, as Main goes on, the viewer edition read and its main form's module (MelneNix) initialised: as far as Mono gets.
		/// </summary>
		[Fact]
		public void FrameworkStartsFromTheSettingsFileIsRefusedAtTheSignatureAndModulesRegisterTheirSignatures()
		{
			Directory.CreateDirectory(Path.Combine(folder, "UserData"));
			Directory.CreateDirectory(Path.Combine(folder, "Projects"));
			string programFolder = Path.GetDirectoryName(program.Assembly.Location);
			string settingsFile = Path.Combine(folder, "ViewerSettings.xml");
			PritezaSettings written = new PritezaSettings();
			written.Initialize(settingsFile, programFolder);
			written.UserDataPath = Path.Combine(folder, "UserData");
			written.ProjectsPath = Path.Combine(folder, "Projects");
			written.CurrentUserSettings.CurrentName = "Viewer user";
			written.SaveSettings(false);
			Framework.Instance.InitConfiguration.CreateDefaults = false;
			Framework.Instance.InitConfiguration.DB_TilesAdapter_Init = false;
			Framework.Instance.InitConfiguration.DB_GroutAdapter_Init = false;
			Framework.Instance.InitConfiguration.DB_ParquetAdapter_Init = false;
			Framework.Instance.InitConfiguration.DB_EdgesAdapter_Init = false;
			Framework.Instance.InitConfiguration.DB_DrametroAdapter_Init = false;
			Framework.Instance.InitConfiguration.DB_MaterialLibrary_Init = false;
			Framework.Instance.InitConfiguration.AutoRecovery_Init = false;
			Framework.Instance.InitConfiguration.Skin_Init = true;
			Framework.Instance.InitConfiguration.ExternalManagers_Init = true;

			// On its own thread: the refusal ends that thread's message loop (Application.ExitThread).
			string shown = null;
			bool started = true;
			Thread start = new Thread(() =>
			{
				EventHandler close = (s, e) =>
				{
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
					timer.Tick += (ts, te) => { foreach (Form f in Application.OpenForms) if (f.Modal && f.Visible) { timer.Stop(); shown = FindText(f); f.Close(); break; } };
					timer.Start();
				};
				Get.UIManager.DialogShown += close;
				try { started = Framework.Instance.InitializeFramework(settingsFile, programFolder); }
				finally { Get.UIManager.DialogShown -= close; }
			});
			start.SetApartmentState(ApartmentState.STA);
			start.Start();
			Assert.True(start.Join(TimeSpan.FromMinutes(2)));

			Assert.False(started);
			Assert.Contains(FrameworkStrings.COMMUNICATION_ISSUE_HAS_OCCURRED, shown);
			Assert.Equal("Viewer user", Get.PritezaSettings.CurrentUserSettings.CurrentName);
			Assert.NotNull(Get.SkinManager.Skin);

			foreach (string[] module in new[] { new[] { "DxfConvert.dll", "void ExportDxf::Export2D()" }, new[] { "InternetUpdate.dll", "List<LocalUpdateItem> InternetUpdate::LoadAvailableUpdates(void)" } })
			{
				IModule created = ModuleManager.LoadModuleFromAssemble(Assembly.LoadFrom(Path.Combine(programFolder, module[0])));
				created.Init(Framework.Instance);
				created.ResourceInitCompleted();
				Assert.True(Get.OperationManager.Exist(module[1]), module[1]);
			}

			// As Main goes on: the viewer's edition, read from the program folder (its languages are in place), fails at
			// its first module, melnenix.dll, which the module manager seeks in its modules folder (the tests keep the
			// module assemblies in the program folder itself).
			string current = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(programFolder);
			Get.PritezaSettings.CurrentUserSettings.OverrideEditionDescriptor("[ViewerEdition.xml][0.0][00000000-0000-0000-0000-000000000000]");
			try { Assert.IsType<ModuleLoadException>(Assert.Throws<EditionLoadException>(() => Framework.Instance.LoadEdition()).InnerException); }
			finally { Directory.SetCurrentDirectory(current); }
			Assert.Equal(new[] { "English", "German" }, EditionManager.LanguagesNode.SubNodes.Cast<ArchiveNode>().Select(n => n.Attributes["id"]));
			Assert.False(Get.EditionManager.EditionLoaded);

			// The edition's first module from its assembly, initialised as the edition asks: its Init makes the main
			// form (form no="0"), MainViewerForm, whose type cannot load on Mono (an ElementHost field, WPF).
			string melneNix = "[" + Path.Combine(programFolder, "MelneNix.dll") + "][1.0][{f578f6d5-2f64-4982-b6d7-a4ac00569ee7}]";
			ModuleInitException failed = Assert.Throws<ModuleInitException>(() => Get.ModuleManager.GetModule(melneNix, true));
			Assert.Contains("MelneNix.MainViewerForm", Assert.IsType<TypeLoadException>(failed.InnerException).Message);
			Assert.IsType<global::MelneNix.ModuleImpl>(Get.ModuleManager.GetModule(melneNix, false));
		}

		/// <summary>
		/// A project path, and lorlerel:// links with OPEN-PROJECT, OPEN-VIPLAN-PROJECT and OPEN-OBJECT3D, set the
		/// path the document manager opens (a name with capitals, sought as given); a link to a file that is nowhere
		/// leaves it unset.
		/// </summary>
		[Fact]
		public void CommandLineSetsTheProjectPathForEachLinkFormAndAPlainPath()
		{
			Directory.CreateDirectory(folder);
			string project = Path.Combine(folder, "Kitchen.vpr");
			File.WriteAllText(project, "");

			Assert.Equal(project, Open(project));
			Assert.Equal(project, Open("lorlerel://open/?OPEN-PROJECT=" + project));
			Assert.Equal(project, Open("lorlerel://open/?OPEN-VIPLAN-PROJECT=" + project));
			Assert.Equal(".vwp", Get.DocumentManager.CommandLineProjectType);
			Assert.Equal(project, Open("lorlerel://open/?OPEN-OBJECT3D=" + project));
			Assert.Equal(".veltaza", Get.DocumentManager.CommandLineProjectType);
			Assert.Null(Open("lorlerel://open/?OPEN-PROJECT=" + Path.Combine(folder, "missing", "kitchen.vpr")));
		}

		/// <summary>
		/// As Main: the arguments are read only when a project is assigned.
		/// </summary>
		private static string Open(string argument)
		{
			string[] args = { argument };
			Get.DocumentManager.CommandLineProjectPath = null;
			if ((bool)program.GetMethod("IsProjectAssigned", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args }))
			{
				program.GetMethod("ProcessCommandLineParameters", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
			}
			return Get.DocumentManager.CommandLineProjectPath;
		}

		private static string FindText(Control control)
		{
			string text = control.Text;
			foreach (Control child in control.Controls)
			{
				text += "\n" + FindText(child);
			}
			return text;
		}
	}
}
