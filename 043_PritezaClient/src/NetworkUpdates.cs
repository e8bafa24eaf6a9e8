using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.InternetUpdate;

namespace Priteza.PritezaClient
{
	/// <summary>
	/// The updates that the PriteZa Server distributes in the company: those newer than what is installed
	/// here, and the database setups that are uploaded to it.
	/// </summary>
	internal static class NetworkUpdates
	{
		private const int CHUNK_SIZE = 1024 * 1024;

		/// <summary>
		/// The server's updates of the installed items that are newer than them; only the first update of
		/// an item's type and brand is compared, as the updates manager does.
		/// </summary>
		public static List<UpdateItem> GetNewUpdates(List<VersionInfo> installed)
		{
			List<UpdateItem> available = ServerConnection.Server.GetUpdateItems();
			List<UpdateItem> newUpdates = new List<UpdateItem>();
			foreach (VersionInfo version in installed)
			{
				UpdateItem item = available.FirstOrDefault(i => i.Type == version.Type && string.Equals(i.BrandID, version.ID, StringComparison.OrdinalIgnoreCase));
				if (item != null && item.Version > version.Version)
				{
					newUpdates.Add(item);
				}
			}
			return newUpdates;
		}

		public static object GetCountAvaiblableNewUpdates(params object[] parameters)
		{
			try
			{
				return GetNewUpdates(VersionManager.GetVersions()).Count;
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::GetCountAvaiblableNewUpdates", ex);
				return null;
			}
		}

		public static object GetListAvaiblableTileUpdates(params object[] parameters)
		{
			try
			{
				return GetNewUpdates(VersionManager.GetVersionInfoOfTileBrands(false)).Select(i => i.Name).ToList();
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::GetListAvaiblableTileUpdates", ex);
				return null;
			}
		}

		public static object GetListAvaiblableSaniUpdates(params object[] parameters)
		{
			try
			{
				return GetNewUpdates(VersionManager.GetVersionInfoOfSanitaryDatabases()).Select(i => i.Name).ToList();
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::GetListAvaiblableSaniUpdates", ex);
				return null;
			}
		}

		/// <summary>
		/// Shows the client's window with the server's new updates.
		/// </summary>
		public static object RunPritezaClient(params object[] parameters)
		{
			Form owner = parameters != null && parameters.Length > 0 ? parameters[0] as Form : null;
			List<UpdateItem> newUpdates;
			try
			{
				newUpdates = GetNewUpdates(VersionManager.GetVersions());
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::RunPritezaClient", ex);
				PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.ERROR);
				return null;
			}

			using (PritezaClientForm form = new PritezaClientForm(newUpdates))
			{
				form.ShowDialog(owner);
			}
			return null;
		}

		/// <summary>
		/// At the start: the client's window when the server has new updates.
		/// </summary>
		public static object CheckUpdates(params object[] parameters)
		{
			try
			{
				List<UpdateItem> newUpdates = GetNewUpdates(VersionManager.GetVersions());
				if (newUpdates.Count > 0)
				{
					using (PritezaClientForm form = new PritezaClientForm(newUpdates))
					{
						form.ShowDialog(Get.EditionManager.CurrentEdtion.MainForm);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::CheckUpdates", ex);
			}
			return null;
		}

		/// <summary>
		/// The setup file (its path, brand ID, update type, brand name, version, the progress bar and the
		/// cancellation of the upload) to the server's updates, which then distributes it.
		/// </summary>
		public static object UploadDatabaseSetup(params object[] parameters)
		{
			string file = (string)parameters[0];
			return Upload(file, Path.GetFileName(file), parameters, 1);
		}

		/// <summary>
		/// As UploadDatabaseSetup, with the folder on the server after the file's path.
		/// </summary>
		public static object UploadDatabaseSetupFromMarketServer(params object[] parameters)
		{
			string file = (string)parameters[0];
			return Upload(file, ServerConnection.ServerPath((string)parameters[1], Path.GetFileName(file)), parameters, 2);
		}

		private static object Upload(string file, string serverPath, object[] parameters, int first)
		{
			string brandID = (string)parameters[first];
			VersionType type = (VersionType)parameters[first + 1];
			string brandName = (string)parameters[first + 2];
			Priteza.CommonInternet.TransferData.Version version = (Priteza.CommonInternet.TransferData.Version)parameters[first + 3];
			ProgressBar progressBar = parameters.Length > first + 4 ? parameters[first + 4] as ProgressBar : null;
			CancellationTokenSource cancellation = parameters.Length > first + 5 ? parameters[first + 5] as CancellationTokenSource : null;

			IPritezaServer server = ServerConnection.Server;
			serverPath = ServerConnection.ServerPath(serverPath);
			long length = new FileInfo(file).Length;
			long sent = 0;
			using (FileStream stream = File.OpenRead(file))
			{
				byte[] buffer = new byte[CHUNK_SIZE];
				do
				{
					if (cancellation != null && cancellation.IsCancellationRequested)
					{
						server.Delete(ServerConnection.UPDATES_FOLDER, serverPath);
						return false;
					}

					int read = stream.Read(buffer, 0, buffer.Length);
					byte[] chunk = new byte[read];
					Array.Copy(buffer, chunk, read);
					server.WriteFile(ServerConnection.UPDATES_FOLDER, serverPath, chunk, sent > 0);
					sent += read;
					ShowProgress(progressBar, length == 0 ? 100 : (int)(sent * 100 / length));
				}
				while (sent < length);
			}

			server.AddUpdateItem(new UpdateItem
			{
				BrandID = brandID,
				Name = brandName,
				Type = type,
				Version = version,
				Size = length,
				URL = serverPath,
				UpdateDate = DateTime.Now
			});
			return true;
		}

		private static void ShowProgress(ProgressBar progressBar, int percent)
		{
			if (progressBar == null)
			{
				return;
			}

			Action show = () => progressBar.Value = progressBar.Minimum + (progressBar.Maximum - progressBar.Minimum) * percent / 100;
			if (progressBar.InvokeRequired)
			{
				progressBar.BeginInvoke(show);
			}
			else
			{
				show();
			}
		}
	}
}
