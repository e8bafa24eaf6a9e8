/*
 * Keeps a per-user, in-memory list of recovery entries, each linking a recover file path to an
 * original document path and a last-project flag. The list is loaded from an XML index under the
 * user's recover folder and written back by SaveRecoverItems. A lazily created singleton builds
 * the list once: its constructor may first relocate the recover folder from the all-users data
 * path, then makes sure the index folder exists, then reads the index. Lookups compare paths after
 * Path.GetFullPath, so relative and absolute forms of one file match. Adding and removing change
 * only memory until SaveRecoverItems runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Document
{
	public class DocumentRecoverItemsManager
	{
		private List<DocumentRecoverItem> recoverItems = new();

		public string GetUserRecoverPath()
		{
			string text = WindowsIdentity.GetCurrent().Name.Replace("\\", ".");
			return Get.PritezaSettings.RecoverFolderPath + text + "\\";
		}

		/// <summary>
		/// Set and cleared on the worker thread started by MoveRecoverIfNeed.
		/// </summary>
		public bool RecoverIsCopying { get; private set; }

		/// <summary>
		/// Errors during relocation or folder creation are reported but do not stop loading, and
		/// GetRecoverItems still runs afterwards.
		/// </summary>
		private DocumentRecoverItemsManager()
		{
			try
			{
				MoveRecoverIfNeed();
				string path = Path.Combine(GetUserRecoverPath(), "RecoverItems");
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
			}
			catch (Exception exception)
			{
				ErrorManager.Report("DocumentRecoverItemsManager::DocumentRecoverItemsManager()", exception);
			}

			recoverItems = GetRecoverItems();
		}

		/// <summary>
		/// Migration happens only when the old all-users folder has no subfolder for this user, the
		/// configured root still equals the old path, the new root does not exist yet, both paths
		/// share one drive root, and the per-user folder is not present.
		/// </summary>
		private void MoveRecoverIfNeed()
		{
			var oldRecoverPath = Get.PritezaSettings.AllUsersDataPath + "\\Recover\\";
			string text = WindowsIdentity.GetCurrent().Name.Replace("\\", ".");
			if (Directory.Exists(oldRecoverPath + text + "\\"))
			{
				return;
			}
			if (Get.PritezaSettings.RecoverFolderPath == oldRecoverPath)
			{
				// Changing this setting here makes the GetUserRecoverPath call below resolve to
				// the new location.
				Get.PritezaSettings.RecoverFolderPath = Framework.Instance.PritezaSettings.UserDataPath + "\\Recover\\";
				if (!Directory.Exists(Get.PritezaSettings.RecoverFolderPath))
				{
					string pathRoot = Path.GetPathRoot(oldRecoverPath);
					string pathRoot2 = Path.GetPathRoot(Get.PritezaSettings.RecoverFolderPath);
					if (!(pathRoot != pathRoot2))
					{
						string userRecoverPath = GetUserRecoverPath();
						if (!Directory.Exists(userRecoverPath))
						{
							Directory.CreateDirectory(userRecoverPath);
							if (Directory.Exists(oldRecoverPath))
							{
								// The index is moved first, before construction reads it.
								try
								{
									string oldIndexPath = Path.Combine(oldRecoverPath, "RecoverItems", "RecoverItems.xml");
									if (File.Exists(oldIndexPath))
									{
										Directory.CreateDirectory(Path.Combine(userRecoverPath, "RecoverItems"));
										File.Move(oldIndexPath, Path.Combine(userRecoverPath, "RecoverItems", "RecoverItems.xml"));
									}
								}
								catch (Exception report)
								{
									ErrorManager.Report("DocumentRecoverItemsManager::CopyOldRecoverIfNeed", report);
								}
								// The rest of the old folder is handled in the background, so the
								// constructor returns before this finishes.
								Task.Run(delegate
								{
									try
									{
										RecoverIsCopying = true;
										CopyFilesRecursively(new DirectoryInfo(oldRecoverPath), new DirectoryInfo(userRecoverPath));
									}
									catch (Exception report)
									{
										ErrorManager.Report("DocumentRecoverItemsManager::CopyOldRecoverIfNeed", report);
									}
									finally
									{
										RecoverIsCopying = false;
									}
								});
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// Files are moved with MoveTo rather than copied. A file that already exists at the target
		/// is left in the source. Failures for single files or subfolders are swallowed, so the
		/// rest of the tree is still processed.
		/// </summary>
		private void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
		{
			if (!Directory.Exists(target.FullName))
			{
				Directory.CreateDirectory(target.FullName);
			}

			foreach (FileInfo file in source.GetFiles())
			{
				string text = Path.Combine(target.FullName, file.Name);
				try
				{
					if (!File.Exists(text))
					{
						file.MoveTo(text);
					}
				}
				catch (Exception)
				{
				}
			}
			DirectoryInfo[] directories = source.GetDirectories();
			foreach (DirectoryInfo directoryInfo in directories)
			{
				try
				{
					CopyFilesRecursively(directoryInfo, new DirectoryInfo(Path.Combine(target.FullName, directoryInfo.Name)));
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Returns an empty list when the index is missing, and also when reading or parsing fails
		/// (that failure is reported).
		/// </summary>
		private List<DocumentRecoverItem> GetRecoverItems()
		{
			string path = Path.Combine(GetUserRecoverPath(), "RecoverItems", "RecoverItems.xml");
			if (!File.Exists(path))
			{
				return new List<DocumentRecoverItem>();
			}
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<DocumentRecoverItem>));
				using FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
				return (List<DocumentRecoverItem>)xmlSerializer.Deserialize(stream);
			}
			catch (Exception report)
			{
				ErrorManager.Report("DocumentRecoverItemsManager::GetRecoverItems", report);
			}
			return new List<DocumentRecoverItem>();
		}

		/// <summary>
		/// Overwrites the whole index with the current list under the static lock. Write errors are
		/// swallowed.
		/// </summary>
		internal void SaveRecoverItems()
		{
			string path = Path.Combine(GetUserRecoverPath(), "RecoverItems", "RecoverItems.xml");
			lock (thisLock)
			{
				try
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<DocumentRecoverItem>));
					using TextWriter textWriter = new StreamWriter(path);
					xmlSerializer.Serialize(textWriter, recoverItems);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Removes only the first entry whose recover path resolves to the same full path. If
		/// nothing matches, nothing happens.
		/// </summary>
		internal void RemoveRecoverItem(string pathToRecoverFile)
		{
			DocumentRecoverItem documentRecoverItem = null;
			foreach (DocumentRecoverItem recoverItem in recoverItems)
			{
				if (Path.GetFullPath(recoverItem.PathToRecoverFile) == Path.GetFullPath(pathToRecoverFile))
				{
					documentRecoverItem = recoverItem;
					break;
				}
			}
			if (documentRecoverItem != null)
			{
				recoverItems.Remove(documentRecoverItem);
			}
		}

		/// <summary>
		/// Drops every entry with the same resolved recover path before appending the new one, so
		/// each recover file keeps a single entry.
		/// </summary>
		internal void AddRecoverItem(string pathToRecoverFile, string pathToOriginalFile, bool isLastProject)
		{
			List<DocumentRecoverItem> list = new List<DocumentRecoverItem>();
			foreach (DocumentRecoverItem recoverItem in recoverItems)
			{
				if (Path.GetFullPath(recoverItem.PathToRecoverFile) == Path.GetFullPath(pathToRecoverFile))
				{
					list.Add(recoverItem);
				}
			}
			foreach (DocumentRecoverItem item in list)
			{
				recoverItems.Remove(item);
			}
			recoverItems.Add(new DocumentRecoverItem(pathToRecoverFile, pathToOriginalFile, isLastProject));
		}

		/// <summary>
		/// Falls back to a file-name match when no full path matches. For example, for
		/// "C:\x\LastProjects\plan1" it returns the original of the first last-project entry whose
		/// recover path ends with "plan1". EndsWith is a plain suffix test, so "oldplan1" also
		/// matches.
		/// </summary>
		public string GetOriginalFileName(string pathToRecoverFile)
		{
			foreach (DocumentRecoverItem recoverItem in recoverItems)
			{
				if (Path.GetFullPath(recoverItem.PathToRecoverFile) == Path.GetFullPath(pathToRecoverFile))
				{
					return recoverItem.PathToOriginalFile;
				}
			}
			bool flag = pathToRecoverFile.Contains("\\LastProjects\\");
			string fileName = Path.GetFileName(pathToRecoverFile);
			if (string.IsNullOrEmpty(fileName))
			{
				return string.Empty;
			}
			foreach (var t in recoverItems)
			{
				if (t.IsLastProject == flag && t.PathToRecoverFile.EndsWith(fileName))
				{
					return t.PathToOriginalFile;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// True when any entry for this original is flagged as a last project; GetILA returns that
		/// entry's recover path.
		/// </summary>
		internal bool HasILA(string pathToOriginal)
		{
			foreach (DocumentRecoverItem recoverItem in recoverItems)
			{
				if (Path.GetFullPath(recoverItem.PathToOriginalFile) == Path.GetFullPath(pathToOriginal) && recoverItem.IsLastProject)
				{
					return true;
				}
			}
			return false;
		}

		internal string GetILA(string pathToOriginal)
		{
			foreach (DocumentRecoverItem recoverItem in recoverItems)
			{
				if (Path.GetFullPath(recoverItem.PathToOriginalFile) == Path.GetFullPath(pathToOriginal) && recoverItem.IsLastProject)
				{
					return recoverItem.PathToRecoverFile;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns null when no entry matches.
		/// </summary>
		internal DocumentRecoverItem GetRecoverItem(string pathToRecoverFile)
		{
			foreach (DocumentRecoverItem recoverItem in recoverItems)
			{
				if (Path.GetFullPath(recoverItem.PathToRecoverFile) == Path.GetFullPath(pathToRecoverFile))
				{
					return recoverItem;
				}
			}
			return null;
		}
		private static readonly object thisLock = new object();
		private static DocumentRecoverItemsManager instance;

		/// <summary>
		/// The first access constructs the instance, which runs the migration and loads the index.
		/// </summary>
		public static DocumentRecoverItemsManager Instance
		{
			get
			{
				instance ??= new DocumentRecoverItemsManager();

				return instance;
			}
		}
	}
}
