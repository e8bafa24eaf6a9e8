using Microsoft.Win32;
using System;
using System.IO;
using Priteza.Framework.Archive;
using Priteza.Framework.Util;

namespace Priteza.Framework.Settings
{
	/// <summary>
	/// Reads the folders of an older installation from its ini file; all values stay empty strings
	/// until the ini file is found.
	/// </summary>
	public class OldPritezaSettings
	{
		#region Static fields

		/// <summary>
		/// Stays true while the ini file is missing, so each property read tries again and touches
		/// the file system every time.
		/// </summary>
		private static bool _mustInit = true;
		private static string pritezaFolder = string.Empty;
		private static string projectsFolder = string.Empty;
		private static string tileImagesFolder = string.Empty;
		private static string drametroFolder = string.Empty;
		private static string texturesFolder = string.Empty;
		private static string povrayImagesFolder = string.Empty;

		#endregion //Static fields

		#region Constructors and Destructors

		public OldPritezaSettings()
		{
			Init();
		}

		#endregion //Constructors and Destructors

		#region Static properties

		/// <summary>
		/// Determines whether old Priteza installed.
		/// </summary>
		/// <returns> Return <c>true</c>, if old Priteza installed and settings file could be determined, otherwise <c>false</c>.
		/// </returns>
		public static bool IsOldPritezaInstalled()
		{
			// Relies on PritezaFolder; with no ini the folder is empty and the check becomes a
			// path from the root of the current drive.
			if (File.Exists(PritezaFolder + @"\fliesenw.exe"))
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		public static string PritezaFolder
		{
			get
			{
				if (_mustInit)
				{
					Init();
				}

				return pritezaFolder;
			}
		}

		public static string ProjectsFolder
		{
			get
			{
				if (_mustInit)
				{
					Init();
				}

				return projectsFolder;
			}
		}

		public static string TileImagesFolder
		{
			get
			{
				if (_mustInit)
				{
					Init();
				}

				return tileImagesFolder;
			}
		}

		public static string DrametroFolder
		{
			get
			{
				if (_mustInit)
				{
					Init();
				}

				return drametroFolder;
			}
		}

		public static string TexturesFolder
		{
			get
			{
				if (_mustInit)
				{
					Init();
				}

				return texturesFolder;
			}
		}

		public static string PovrayImagesFolder
		{
			get
			{
				if (_mustInit)
				{
					Init();
				}

				return povrayImagesFolder;
			}
		}

		#endregion //Static properties

		#region Private methods

		/// <summary>
		/// Set-up settings path.
		/// </summary>
		private static void Init()
		{

			string path = getPriteZa1IniPath();

			if (path == string.Empty)
			{
				return;
			}

			// load settings-file into IniStructure
			IniStructure settings = IniStructure.ReadIni(path);

			pritezaFolder = settings.GetValue("DEFAULT", "GPFAD");
			projectsFolder = settings.GetValue("DEFAULT", "PPFAD");
			// These values get a trailing backslash, while PritezaFolder, ProjectsFolder and
			// PovrayImagesFolder stay as written in the ini.
			tileImagesFolder = settings.GetValue("DEFAULT", "FPFAD") + @"\Fliesen\";
			drametroFolder = settings.GetValue("DEFAULT", "SPFAD") + @"\Drametro\";
			// Built from the already read program folder, not from its own ini key.
			texturesFolder = pritezaFolder + @"\textur\";
			povrayImagesFolder = settings.GetValue("DEFAULT", "BPFAD");

			_mustInit = false;

		}

		/// <summary>
		/// Gets the path to the priteZa configuration file ("priteza1.ini").
		/// </summary>
		/// <returns> The path to the priteZa configuration file. <c>String.Empty</c>, if no path could be determined.
		/// </returns>
		private static string getPriteZa1IniPath()
		{
			// Looks in the parent of the system directory, for example C:\Windows\System32 gives
			// C:\Windows\priteza1.ini.
			string path = System.Environment.SystemDirectory;
			path = path.Substring(0, path.LastIndexOf("\\")) + @"\priteza1.ini";

			if (File.Exists(path))
			{
				return path;
			}
			else
			{
				return string.Empty;
			}
		}

		#endregion //Private methods
	}
}
