using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;

namespace Priteza.PritezaClient
{
	/// <summary>
	/// The network projects and textures: the server keeps them, the client works on copies in the network
	/// projects folder of the settings (a project's path is the same under both) and marks the project it
	/// writes as opened. The callers pass paths relative to the network projects folder and the textures
	/// folder, and read null from the questions as "the server gives no answer".
	/// </summary>
	internal static class NetworkProjects
	{
		private const string PROJECTS = ServerConnection.PROJECTS_FOLDER;
		private const string TEXTURES = ServerConnection.TEXTURES_FOLDER;
		private const string PREVIEW = "preview.jpg";
		private const string PROJECT_EXTENSION = ".vpr";

		private static string NetworkRoot
		{
			get { return Get.PritezaSettings.NetworkProjectsPath; }
		}

		private static string Arg(object[] parameters, int index)
		{
			return parameters != null && parameters.Length > index ? parameters[index] as string : null;
		}

		/// <summary>
		/// The client's account may write on the server; false when the server cannot be reached.
		/// </summary>
		public static object ConnectToServerWithWritePermission(params object[] parameters)
		{
			try
			{
				return ServerConnection.Server.HasWritePermission(ServerConnection.ClientName);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::ConnectToServerWithWritePermission", ex);
				return false;
			}
		}

		/// <summary>
		/// Replaces the server's copy of the project (name, local folder, folder on the server) with the
		/// files of the local folder.
		/// </summary>
		public static object UploadProjectToServer(params object[] parameters)
		{
			try
			{
				string localFolder = Path.GetFullPath(Arg(parameters, 1)).TrimEnd('\\', '/');
				string target = ServerConnection.ServerPath(Arg(parameters, 2), Arg(parameters, 0));
				IPritezaServer server = ServerConnection.Server;
				server.Delete(PROJECTS, target);
				foreach (string file in Directory.GetFiles(localFolder, "*", SearchOption.AllDirectories))
				{
					server.WriteFile(PROJECTS, ServerConnection.ServerPath(target, file.Substring(localFolder.Length)), File.ReadAllBytes(file), false);
				}
				return true;
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::UploadProjectToServer", ex);
				return false;
			}
		}

		/// <summary>
		/// Replaces the local copy of the project with the server's.
		/// </summary>
		public static object DownloadProject(params object[] parameters)
		{
			try
			{
				string project = ServerConnection.ServerPath(Arg(parameters, 0));
				IPritezaServer server = ServerConnection.Server;
				Dictionary<string, string> files = server.GetFiles(PROJECTS, project);
				if (files.Count == 0)
				{
					return false;
				}

				string localFolder = ServerConnection.LocalPath(NetworkRoot, project);
				if (Directory.Exists(localFolder))
				{
					Directory.Delete(localFolder, true);
				}
				foreach (string file in files.Keys)
				{
					Write(file, server.ReadFile(PROJECTS, file));
				}
				return true;
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::DownloadProject", ex);
				return false;
			}
		}

		private static void Write(string serverFile, byte[] content)
		{
			string local = ServerConnection.LocalPath(NetworkRoot, serverFile);
			Directory.CreateDirectory(Path.GetDirectoryName(local));
			File.WriteAllBytes(local, content);
		}

		/// <summary>
		/// Whether the local copy holds every file of the server's copy as the server has it.
		/// </summary>
		public static object IsLastVersionOfProject(params object[] parameters)
		{
			try
			{
				Dictionary<string, string> files = ServerConnection.Server.GetFiles(PROJECTS, ServerConnection.ServerPath(Arg(parameters, 0)));
				return files.All(file =>
				{
					string local = ServerConnection.LocalPath(NetworkRoot, file.Key);
					return File.Exists(local) && ServerConnection.Hash(File.ReadAllBytes(local)) == file.Value;
				});
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::IsLastVersionOfProject", ex);
				return null;
			}
		}

		public static object OpenProject(params object[] parameters)
		{
			try
			{
				return ServerConnection.Server.OpenProject(ServerConnection.ServerPath(Arg(parameters, 0)), ServerConnection.ClientName);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::OpenProject", ex);
				return null;
			}
		}

		/// <summary>
		/// Closes the project given by its path, or by its record (with the time it was opened or last
		/// uploaded, which the server does not need).
		/// </summary>
		public static object CloseProject(params object[] parameters)
		{
			try
			{
				ProjectRecord record = parameters != null && parameters.Length > 0 ? parameters[0] as ProjectRecord : null;
				string project = record != null
					? Path.GetFullPath(record.ProjectFolder).Replace(Path.GetFullPath(NetworkRoot), "")
					: Arg(parameters, 0);
				ServerConnection.Server.CloseProject(ServerConnection.ServerPath(project), ServerConnection.ClientName);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::CloseProject", ex);
			}
			return null;
		}

		/// <summary>
		/// True when no other client has the project (or, for a folder, a project in it) opened.
		/// </summary>
		public static object CanModify(params object[] parameters)
		{
			try
			{
				return !ServerConnection.Server.IsOpenedByAnother(ServerConnection.ServerPath(Arg(parameters, 0)), ServerConnection.ClientName);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::CanModifyProject", ex);
				return null;
			}
		}

		public static object ExistsProjectOnServer(params object[] parameters)
		{
			try
			{
				return ServerConnection.Server.GetFiles(PROJECTS, ServerConnection.ServerPath(Arg(parameters, 0))).Count > 0;
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::ExistsProjectOnServer", ex);
				return null;
			}
		}

		/// <summary>
		/// Deletes the project or folder on the server; the local copies go with the next
		/// synchronization.
		/// </summary>
		public static object DeleteProject(params object[] parameters)
		{
			try
			{
				ServerConnection.Server.Delete(PROJECTS, ServerConnection.ServerPath(Arg(parameters, 0)));
				return true;
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::DeleteProject", ex);
				return false;
			}
		}

		public static object AddProjectFolder(params object[] parameters)
		{
			try
			{
				ServerConnection.Server.CreateFolder(PROJECTS, ServerConnection.ServerPath(Arg(parameters, 0)));
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::AddProjectFolder", ex);
			}
			return null;
		}

		/// <summary>
		/// Brings the server's projects under the folder into the network projects folder as the
		/// project browser shows them: each project's folder with its preview and an empty project file,
		/// which opening the project replaces with the server's copy. "Deleted" removes the local
		/// projects that the server no longer has.
		/// </summary>
		public static object SynchronizeProjectPreviews(params object[] parameters)
		{
			try
			{
				string folder = ServerConnection.ServerPath(Arg(parameters, 0));
				IPritezaServer server = ServerConnection.Server;
				if (folder == "Deleted")
				{
					RemoveDeletedProjects(server);
					return null;
				}

				Dictionary<string, string> files = server.GetFiles(PROJECTS, folder);
				foreach (string projectFile in files.Keys.Where(f => f.EndsWith(PROJECT_EXTENSION, StringComparison.OrdinalIgnoreCase)))
				{
					string local = ServerConnection.LocalPath(NetworkRoot, projectFile);
					if (!File.Exists(local))
					{
						Write(projectFile, new byte[0]);
					}

					string preview = ServerConnection.ServerPath(projectFile.Substring(0, Math.Max(projectFile.LastIndexOf('\\'), 0)), PREVIEW);
					string hash;
					string localPreview = ServerConnection.LocalPath(NetworkRoot, preview);
					if (files.TryGetValue(preview, out hash) && (!File.Exists(localPreview) || ServerConnection.Hash(File.ReadAllBytes(localPreview)) != hash))
					{
						Write(preview, server.ReadFile(PROJECTS, preview));
					}
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::SynchronizeProjectPreviews", ex);
			}
			return null;
		}

		private static void RemoveDeletedProjects(IPritezaServer server)
		{
			string root = Path.GetFullPath(NetworkRoot).TrimEnd('\\', '/');
			if (!Directory.Exists(root))
			{
				return;
			}

			HashSet<string> onServer = new HashSet<string>(server.GetFiles(PROJECTS, string.Empty).Keys, StringComparer.OrdinalIgnoreCase);
			foreach (string projectFile in Directory.GetFiles(root, "*" + PROJECT_EXTENSION, SearchOption.AllDirectories))
			{
				if (!onServer.Contains(ServerConnection.ServerPath(projectFile.Substring(root.Length))) && File.Exists(projectFile))
				{
					Directory.Delete(Path.GetDirectoryName(projectFile), true);
				}
			}
		}

		public static object SynchronizeProjectPreviewsInSeparateThread(params object[] parameters)
		{
			new Thread(() => SynchronizeProjectPreviews(parameters)) { IsBackground = true }.Start();
			return null;
		}

		/// <summary>
		/// The texture (file name, local file, folder under the textures folder) to the server.
		/// </summary>
		public static object UploadTextureToServer(params object[] parameters)
		{
			try
			{
				ServerConnection.Server.WriteFile(TEXTURES, ServerConnection.ServerPath(Arg(parameters, 2), Arg(parameters, 0)), File.ReadAllBytes(Arg(parameters, 1)), false);
				return true;
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::UploadTextureToServer", ex);
				return false;
			}
		}

		/// <summary>
		/// The texture (folder, file name) or the folder is removed from the server.
		/// </summary>
		public static object DeleteTexture(params object[] parameters)
		{
			try
			{
				ServerConnection.Server.Delete(TEXTURES, ServerConnection.ServerPath(Arg(parameters, 0), Arg(parameters, 1)));
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::DeleteTexture", ex);
			}
			return null;
		}

		public static object AddTextureFolder(params object[] parameters)
		{
			try
			{
				ServerConnection.Server.CreateFolder(TEXTURES, ServerConnection.ServerPath(Arg(parameters, 0)));
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::AddTextureFolder", ex);
			}
			return null;
		}
	}
}
