using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.Cryptography;
using Priteza.Framework;
using Priteza.Framework.Settings;

namespace Priteza.PritezaClient
{
	/// <summary>
	/// The link to the PriteZa Server that the settings name: protocol ("tcp" or "http"), address and port,
	/// and the Windows account for SSPI when it is turned on.
	/// </summary>
	internal static class ServerConnection
	{
		/// <summary>
		/// The name under which the server publishes its <see cref="IPritezaServer"/>.
		/// </summary>
		public const string OBJECT_URI = "PritezaServer";

		public const string PROJECTS_FOLDER = "Projects";
		public const string TEXTURES_FOLDER = "Textures";
		public const string UPDATES_FOLDER = "Updates";

		private static readonly object locker = new object();
		private static IChannel channel;
		private static string channelKey;

		/// <summary>
		/// This client as the server tells clients apart.
		/// </summary>
		public static string ClientName
		{
			get { return Environment.MachineName + "\\" + Environment.UserName; }
		}

		/// <summary>
		/// The server's proxy; the first call on it makes the connection.
		/// </summary>
		public static IPritezaServer Server
		{
			get
			{
				PritezaSettings settings = Get.PritezaSettings;
				string protocol = string.Equals(settings.NetworkServerProtocol, "tcp", StringComparison.OrdinalIgnoreCase) ? "tcp" : "http";
				RegisterChannel(protocol, settings);
				string url = protocol + "://" + settings.NetworkServerAddress + ":" + settings.NetworkServerPort + "/" + OBJECT_URI;
				return (IPritezaServer)Activator.GetObject(typeof(IPritezaServer), url);
			}
		}

		/// <summary>
		/// One client channel of the settings' protocol and account; a change of them replaces it.
		/// </summary>
		private static void RegisterChannel(string protocol, PritezaSettings settings)
		{
			bool secure = settings.NetworkServerEnableSSPI;
			string key = protocol + "|" + secure + "|" + settings.NetworkServerSSPIWindowsUserLogin + "|" + settings.NetworkServerSSPIWindowsUserPassword;
			lock (locker)
			{
				if (key == channelKey)
				{
					return;
				}

				if (channel != null)
				{
					ChannelServices.UnregisterChannel(channel);
				}

				IDictionary properties = new Hashtable();
				properties["name"] = "PritezaClient." + protocol;
				if (secure)
				{
					properties["secure"] = true;
					string login = settings.NetworkServerSSPIWindowsUserLogin;
					if (!string.IsNullOrEmpty(login))
					{
						// "DOMAIN\user" or "user".
						int slash = login.IndexOf('\\');
						if (slash >= 0)
						{
							properties["domain"] = login.Substring(0, slash);
						}
						properties["username"] = login.Substring(slash + 1);
						properties["password"] = settings.NetworkServerSSPIWindowsUserPassword;
					}
				}

				// The binary formatter on both channels: the transfer data are serializable types.
				BinaryClientFormatterSinkProvider formatter = new BinaryClientFormatterSinkProvider();
				channel = protocol == "tcp" ? (IChannel)new TcpClientChannel(properties, formatter) : new HttpClientChannel(properties, formatter);
				ChannelServices.RegisterChannel(channel, secure);
				channelKey = key;
			}
		}

		/// <summary>
		/// The path's parts joined with '\', as the server names them; either separator is read.
		/// </summary>
		public static string ServerPath(params string[] parts)
		{
			return string.Join("\\", parts.SelectMany(p => (p ?? string.Empty).Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries)));
		}

		/// <summary>
		/// The local place of a server path under the folder.
		/// </summary>
		public static string LocalPath(string root, string serverPath)
		{
			return Path.Combine(new[] { root }.Concat(serverPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
		}

		/// <summary>
		/// The MD5 of the file's content, as the server gives it.
		/// </summary>
		public static string Hash(byte[] content)
		{
			using (MD5 md5 = MD5.Create())
			{
				return string.Concat(md5.ComputeHash(content).Select(b => b.ToString("x2")));
			}
		}
	}
}
