/*
 * Starts the viewer application. Main runs MainInternal under a catch-all. MainInternal configures
 * which framework parts initialize, reads the start screen from ViewerSettings.xml and shows the
 * splash screen on its own thread. It then initializes the framework, forces the viewer edition
 * and loads it. Only when the first argument names a project file or a link are the command-line
 * parameters applied. Then authentication starts in the background, the edition's main form runs
 * until closed, settings are saved, and temporary files are removed. Two helper classes, created
 * through static fields, write a value of 1 into named exports of the running executable at type
 * initialization.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using System.IO;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms;

using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Edition;
using Priteza.Framework.Settings;
using Priteza.Framework.Sanitary;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.Web;

namespace LorleRelApplication
{
	static class Program
	{
		/// <summary>
		/// Creating these instances is what runs each exporter's static constructor.
		/// </summary>
		static NvOptimusEnablementExporter exporterNvOptimusEnablement = new NvOptimusEnablementExporter();
		static AmdPowerXpressRequestHighPerformanceExporter exporterAmdPowerXpressRequestHighPerformance = new AmdPowerXpressRequestHighPerformanceExporter();

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>		
		[STAThread]
		static void Main(string[] args)
		{
			// Any exception escaping start-up or the final clean-up is reported here instead of
			// ending the process with an unhandled exception.
			try
			{
				MainInternal(args);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("LorleRelApplication:Run()", ex);
			}
		}

		static void MainInternal(string[] args)
		{
			Application.EnableVisualStyles();
			AppDomain.CurrentDomain.UnhandledException += Framework.OnUnhandledExceptionOccured;
			Application.ThreadException += OnApplication_ThreadException;

			// Relative paths used later resolve against the executable's folder, whatever folder
			// the process was launched from.
			Directory.SetCurrentDirectory(Application.StartupPath);

			// The viewer starts without the database adapters, defaults, snapping, auto-recovery,
			// material library and project cache, but with external managers and the skin.
			Get.Framework.InitConfiguration.CreateDefaults = false;
			Get.Framework.InitConfiguration.DB_DrametroAdapter_Init = false;
			Get.Framework.InitConfiguration.DB_ConvertTileDBToLastStructureVersion = false;
			Get.Framework.InitConfiguration.DB_EdgesAdapter_Init = false;
			Get.Framework.InitConfiguration.DB_GroutAdapter_Init = false;
			Get.Framework.InitConfiguration.DB_ParquetAdapter_Init = false;
			Get.Framework.InitConfiguration.DB_TilesAdapter_Init = false;
			Get.Framework.InitConfiguration.ExternalManagers_Init = true;
			Get.Framework.InitConfiguration.Skin_Init = true;
			Get.Framework.InitConfiguration.SnapMode_Init = false;
			Get.Framework.InitConfiguration.AutoRecovery_Init = false;
			Get.Framework.InitConfiguration.DB_MaterialLibrary_Init = false;
			Get.Framework.InitConfiguration.ProjectCacheManager_Init = false;

			// Holds the full path of ViewerSettings.xml in the settings folder. It is used both
			// for the start screen and to initialize the framework.
			string assemblyDirectory = Path.Combine(Framework.Instance.GetSettingsFolder(), "ViewerSettings.xml");
			string screenIndexString = FastSettingsLoader.GetSettingsStringById("MainForm-Start-Screen-Index", assemblyDirectory);
			uint? screenIndex = null;

			int tmp;

			// Example: "1" selects the second screen. A missing or non-numeric value keeps null,
			// meaning the primary screen. "-1" casts to 4294967295, which exceeds any screen
			// count, so the primary screen is used as well.
			if (Int32.TryParse(screenIndexString, out tmp))
			{
				screenIndex = (uint)tmp;
			}

			// Splash screen (WPF, which Mono lacks: there the start goes on without it)
			if (Type.GetType("Mono.Runtime") == null)
				ShowSplashScreen(screenIndex);


			// Returning here ends Main. The splash thread is a background thread and does not keep
			// the process alive.
			if (!Framework.Instance.InitializeFramework(assemblyDirectory))
			{
				PritezaMessageBox.Show(" Cannot Initialize Framework.", PritezaMessageBoxTypes.Error);
				return;
			}

			Get.Framework.UIManager.SetSplashScrText("Initialize Framework...");

			Get.PritezaSettings.CurrentUserSettings.OverrideEditionDescriptor("[ViewerEdition.xml][0.0][00000000-0000-0000-0000-000000000000]");

			if (ProductVersionInfo.IsLorleRelProduct())
			{
				// This customer ID is what InternetReporter's CustomerInfo later sends as the
				// customer.
				Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID = "PriteZa-3DViewer";
			}

			Framework.Instance.LoadEdition();

			Get.Framework.UIManager.SetSplashScrText("Load Edition...");
			Framework.Instance.EditionManager.FireEditionLoadedEvent();
			ExternalManagers.AddManager(SanitaryObjectTypeManager.Instance);
			
			Get.Framework.UIManager.SetSplashScrText("Load Edition...");

			// The named options read by InitSettings are applied only when the first argument is a
			// project file or a link; otherwise all arguments are ignored here.
			if (IsProjectAssigned(args))
			{
				ProcessCommandLineParameters(args);
				InitSettings(args);
			}

			try
			{
				// The arguments are handed to the framework whether or not a project was
				// recognised.
				Get.Framework.CommonLineArguments = args;
				Form formToStart = Get.Framework.EditionManager.CurrentEdtion.MainForm;
				// Starts the login on a background thread and returns immediately. It does nothing
				// while InternetReporter.Enable is false.
				InternetReporter.Instance.Authentication();

				Get.Framework.UIManager.HideSplashScreen();
				// Blocks until the main form closes. Settings are saved only on this normal path,
				// not when the catch below runs.
				Application.Run(formToStart);
				Get.PritezaSettings.SaveSettings(true, null);
			}
			catch (Exception exc)
			{
				PritezaMessageBox.Show(exc.Message);
			}
			finally
			{
				// Runs on both paths, so menus are released and the temp folder removed even after
				// an error.
				Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuFunctionality.ReleaseAllMenuInstances();
				DeleteTemporaryFiles();
			}
		}

		/// <summary>
		/// Requires args to hold at least one entry, which IsProjectAssigned ensures before this is
		/// called.
		/// </summary>
		private static void ProcessCommandLineParameters(string[] args)
		{
			#region Process Url parameters for viewer
			if (args[0].ToLower().Contains("lorlerel://"))
			{
				string projectPath = HttpUtil.ParseUrlParameter(args[0], @"OPEN-PROJECT");
				string viplanProjectPath = HttpUtil.ParseUrlParameter(args[0], @"OPEN-VIPLAN-PROJECT");
				string object3DPath = HttpUtil.ParseUrlParameter(args[0], @"OPEN-OBJECT3D");
				if (projectPath != null)
				{
					// A project path is tried as given, then under ProjectsPath, then as a URL.
					// Example: "House.vpr" not found as given becomes ProjectsPath + "\House.vpr".
					// If none matches, no project is set.
					if (File.Exists(projectPath))
					{
						Get.DocumentManager.CommandLineProjectPath = projectPath;
						return;
					}

					string filename = Get.PritezaSettings.ProjectsPath + "\\" + projectPath;
					if (File.Exists(filename))
					{
						Get.DocumentManager.CommandLineProjectPath = filename;
						return;
					}

					if (HttpUtil.IsValidUrl(projectPath))
					{
						Get.DocumentManager.CommandLineProjectPath = projectPath;
						return;
					}
				}
				else if (viplanProjectPath != null)
				{
					// The other two link kinds set a project type and take the path unchecked.
					Get.DocumentManager.CommandLineProjectType = ".vwp";
					Get.DocumentManager.CommandLineProjectPath = viplanProjectPath;
					return;
				}
				else if (object3DPath != null)
				{
					Get.DocumentManager.CommandLineProjectType = ".veltaza";
					Get.DocumentManager.CommandLineProjectPath = object3DPath;
					return;
				}
			}
			else
			{
				// Quotes are stripped, so "\"C:\Plans\a b.vpr\"" becomes C:\Plans\a b.vpr.
				Get.DocumentManager.CommandLineProjectPath = args[0].Replace("\"", "");
			}
			#endregion
		}

		/// <summary>
		/// Each setting changes only when its parameter is present and parses. Example:
		/// "AnimationSpeed:5" sets 5, while "IsShadowEnabled:yes" fails bool.TryParse and leaves
		/// the setting unchanged.
		/// </summary>
		private static void InitSettings(string[] args)
		{
			string param = GetParamValue("IsReflectionEnabled", args);
			bool reflectionEnabled;
			if ((!string.IsNullOrEmpty(param)) && bool.TryParse(param, out reflectionEnabled))
			{
				Get.PritezaSettings.CurrentUserSettings.IsReflectionEnabled = reflectionEnabled;
			}

			param = GetParamValue("IsShadowEnabled", args);
			bool shadowEnabled;
			if ((!string.IsNullOrEmpty(param)) && bool.TryParse(param, out shadowEnabled))
			{
				Get.PritezaSettings.CurrentUserSettings.IsShadowEnabled = shadowEnabled;
			}

			param = GetParamValue("AnimationSpeed", args);
			int animationSpeed;
			if ((!string.IsNullOrEmpty(param)) && int.TryParse(param, out animationSpeed))
			{
				Get.PritezaSettings.CurrentUserSettings.AnimationSpeed = animationSpeed;
			}

			param = GetParamValue("IsGlobalIlluminationEnabled", args);
			bool gFlag;
			if ((!string.IsNullOrEmpty(param)) && bool.TryParse(param, out gFlag))
			{
				Get.PritezaSettings.CurrentUserSettings.IsGlobalIlluminationEnabled = gFlag;
			}

			param = GetParamValue("ImageQuality", args);
			int imageQuality;
			if ((!string.IsNullOrEmpty(param)) && int.TryParse(param, out imageQuality))
			{
				Get.PritezaSettings.CurrentUserSettings.ImageQuality = imageQuality;
			}

			param = GetParamValue("RenderingMode", args);
			int renderingMode;
			if ((!string.IsNullOrEmpty(param)) && int.TryParse(param, out renderingMode))
			{
				Get.PritezaSettings.CurrentUserSettings.RenderingMode = renderingMode;
			}
		}

		/// <summary>
		/// Matching ignores case because the argument is lowered first; the file is sought under the
		/// path as given (file names keep their case off Windows). A file counts only with one of the
		/// listed extensions; a link counts whether or not such a file exists.
		/// </summary>
		private static bool IsProjectAssigned(string[] args)
		{
			if ((args == null) || (args.Length == 0))
			{
				return false;
			}

			string cmdArg = args[0];
			cmdArg = cmdArg?.ToLower();

			// Example: an existing "C:\P\House.VPR" lowers to "...house.vpr" and returns true.
			// ".vprt" needs its own test because "house.vprt" does not end with ".vpr". An
			// existing file with any other extension returns false.
			if (File.Exists(args[0]))
			{
				if (cmdArg.EndsWith(".vpr"))
					return true;
				if (cmdArg.EndsWith(".vprt"))
					return true;
				if (cmdArg.EndsWith(".vipr"))
					return true;
				else if (cmdArg.EndsWith(".zip"))
					return true;
				else if (cmdArg.EndsWith(".vprz"))
					return true;
				else if (cmdArg.EndsWith(".veltaza"))
					return true;
			}
			else if (cmdArg.Contains("lorlerel://"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Apart from MainInternal, so that Mono, which cannot load the WPF window, can still compile the start.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ShowSplashScreen(uint? screenIndex)
		{
			// Three progress steps are reserved for the start-up stages.
			WpfSplashScreen.ShowSplashScreen(3, screenIndex);
		}

		/// <summary>
		/// Exceptions thrown on the Windows Forms UI thread are reported instead of showing the
		/// default error dialog.
		/// </summary>
		private static void OnApplication_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			ErrorManager.Report("LorleRelApplication::ThreadException", e.Exception);
		}

		private static string GetParamValue(string name, string[] args)
		{
			if ((args == null) || (args.Length == 0))
			{
				return "";
			}

			// The colon is part of the prefix, so "ImageQuality:80" matches while
			// "ImageQualityHigh" does not.
			name = name + ":";
			name = name.ToLower();

			foreach (string s in args)
			{
				// Matching is case-insensitive and must start at the first character. The first
				// matching argument wins, and the value keeps its original case. Example:
				// "imagequality:80" yields "80".
				if (s.ToLower().IndexOf(name) == 0)
				{
					return s.Remove(0, name.Length);
				}
			}

			return "";
		}

		public static void DeleteTemporaryFiles()
		{
			try
			{
				string tempPath = Get.PritezaSettings.TempPath;
				if (Directory.Exists(tempPath))
				{
					// Deletes the whole temp folder recursively. Only IOException is ignored;
					// other exceptions, such as denied access, propagate to Main's handler when
					// called from MainInternal.
					Directory.Delete(tempPath, true);
				}
			}
			catch (IOException)
			{
			}
		}


	}

	internal class NvOptimusEnablementExporter
	{
		// NVidia specific export symbol to force the app to not use
		// the Intel chip set - used on Intel dual chip set laptops.
		
		static uint NvOptimusEnablement = 0x00000001;
		const uint PAGE_READWRITE = 0x4;
		const uint GET_MODULE_HANDLE_EX_FLAG_UNCHANGED_REFCOUNT = 0x00000002;

		[DllImport("kernel32.dll", EntryPoint = "VirtualProtect", SetLastError = true)]
		static extern bool VirtualProtect(IntPtr lpAddress, uint dwSize, uint flNewProtect, out uint lpflOldProtect);

		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

		[DllImport("kernel32.dll", EntryPoint = "GetModuleHandleEx", CharSet = CharSet.Auto, SetLastError = true)]
		static extern bool GetModuleHandleEx(
			uint dwFlags,
			string lpModuleName,
			out IntPtr phModule);

		/// <summary>
		/// Force the Optimus hardware if present.
		/// 
		/// Hacks the export table in our image!
		/// </summary>
		static unsafe NvOptimusEnablementExporter()
		{
			// Looks up the executable's own module without raising its reference count and finds
			// the named export. The export's 4 bytes are made writable, set to 1, and then given
			// their old protection back.
			try
			{
				System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				IntPtr hModule = System.IntPtr.Zero;

				if (GetModuleHandleEx(GET_MODULE_HANDLE_EX_FLAG_UNCHANGED_REFCOUNT, myAssembly.ManifestModule.Name, out hModule))
				{

					// This actually gets Exe's module handle (we're not a dynamic dll)
					IntPtr ourBase = hModule;

					// Get Export Address Table (EAT) vitual address
					IntPtr NvOptimus = GetProcAddress(ourBase, "NvOptimusEnablement");

					if (NvOptimus != IntPtr.Zero)
					{
						// Virtual protect to enable over-writing the export table.
						uint oldprotect = 0;
						if (VirtualProtect(NvOptimus, 0x4, PAGE_READWRITE, out oldprotect))
						{
							uint* target = (uint*)NvOptimus.ToPointer();
							*target = NvOptimusEnablement;

							// Restore the old memory protection settings.
							VirtualProtect(NvOptimus, 0x4, oldprotect, out oldprotect);
						}
					}
					else
					{
						// When the module has no such export, only a message on standard error
						// results.
						System.Console.Error.WriteLine("You didn't hack the MSIL output!");
					}
				}
			}
			catch
			{
			}
		}

		private static void NvOptimusEnablementExporter_DontCallThis()
		{
		}
	}

	internal class AmdPowerXpressRequestHighPerformanceExporter
	{
		// AMD specific export symbol to force the app to not use
		// the Intel chip set - used on Intel dual chip set laptops.
		
		static uint AmdPowerXpressRequestHighPerformance = 0x00000001;
		const uint PAGE_READWRITE = 0x4;
		const uint GET_MODULE_HANDLE_EX_FLAG_UNCHANGED_REFCOUNT = 0x00000002;

		[DllImport("kernel32.dll", EntryPoint = "VirtualProtect", SetLastError = true)]
		static extern bool VirtualProtect(IntPtr lpAddress, uint dwSize, uint flNewProtect, out uint lpflOldProtect);

		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
		static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

		[DllImport("kernel32.dll", EntryPoint = "GetModuleHandleEx", CharSet = CharSet.Auto, SetLastError = true)]
		static extern bool GetModuleHandleEx(
			uint dwFlags,
			string lpModuleName,
			out IntPtr phModule);

		/// <summary>
		/// Force the AMD high performance hardware if present.
		/// 
		/// Hacks the export table in our image!
		/// </summary>
		static unsafe AmdPowerXpressRequestHighPerformanceExporter()
		{
			// Do for AMD arch.
			try
			{
				System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				IntPtr hModule = System.IntPtr.Zero;

				if (GetModuleHandleEx(GET_MODULE_HANDLE_EX_FLAG_UNCHANGED_REFCOUNT, myAssembly.ManifestModule.Name, out hModule))
				{

					// Get Export Address Table (EAT) vitual address
					IntPtr AmdPowerXpress = GetProcAddress(hModule, "AmdPowerXpressRequestHighPerformance");

					if (AmdPowerXpress != IntPtr.Zero)
					{
						// Virtual protect to enable over-writing the export table.
						uint oldprotect = 0;
						if (VirtualProtect(AmdPowerXpress, 0x4, PAGE_READWRITE, out oldprotect))
						{
							uint* target = (uint*)AmdPowerXpress.ToPointer();
							*target = AmdPowerXpressRequestHighPerformance;

							// Restore the old memory protection settings.
							VirtualProtect(AmdPowerXpress, 0x4, oldprotect, out oldprotect);
						}
					}
					else
					{
						System.Console.Error.WriteLine("You didn't hack the MSIL output!");
					}
				}
			}
			catch
			{
			}
		}

		private static void AmdPowerXpressRequestHighPerformanceExporter_DontCallThis()
		{
		}
	}
}
