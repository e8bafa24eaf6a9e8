using System;
using Priteza.Framework.Archive;
using Priteza.Framework.Util;

namespace Priteza.Framework.Settings
{
	/// <summary>
	/// Zentrale, "statische" Verwaltungsklasse um User-Settings auszulesen und in korrekter PriteZa-formatierter XML-Datei zu speichern.
	/// </summary>
	/// <remarks>
	/// Gibt es die definierte Settings-Datei nicht, wird sie beim Speichern automatisch neu angelegt.
	/// </remarks>
	public abstract class SettingsManager
	{
		// member vars
		private XMLArchive _fileSystem;

		// constructors
		protected SettingsManager()
		{
			_fileSystem = new XMLArchive();
		}

		// protected methods
		protected bool LoadFile(string path)
		{
			_fileSystem.FilePath = path;

			try
			{
				_fileSystem.Load(false);
			}
			catch (Exception)
			{
				try
				{
					string tmpFilePath = _fileSystem.FilePath;
					// FilePath is set back only after the backup loads successfully; if the backup
					// fails too, FilePath keeps the .bak suffix.
					_fileSystem.FilePath += ".bak";
					_fileSystem.Load();
					_fileSystem.FilePath = tmpFilePath;
				}
				catch (Exception)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Saves to the current FilePath, so after a failed load this writes to the .bak path.
		/// </summary>
		protected void SaveFile()
		{
			_fileSystem.Store(true);
		}

		// protected properties
		protected ArchiveNode RootNode
		{
			get
			{
				return _fileSystem.RootNode;
			}
		}

		public string PathToSettingsFile
		{
			get
			{
				return _fileSystem.FilePath;
			}
		}

		protected XMLArchive Archive { get { return _fileSystem; } }
	}
}
