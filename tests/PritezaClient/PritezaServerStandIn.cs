using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.Cryptography;
using Priteza.CommonInternet.TransferData;
using Priteza.PritezaClient;
using Priteza.Web.Services.Model;
using Priteza.Web.Services.Model.Activation;

namespace Program.Tests.PritezaClient
{
	/// <summary>
	/// A small PriteZa Server of the tests' own on 127.0.0.1, published over .NET Remoting's tcp channel as the
	/// client reaches it: its folders in a temporary folder, the projects that clients hold open, the updates it
	/// distributes and the prices it is sent. It passes the licence calls on to nothing: it refuses them, as the
	/// licence server's stand-in refuses every licence.
	/// </summary>
	internal sealed class PritezaServerStandIn : MarshalByRefObject, IPritezaServer, IDisposable
	{
		private readonly TcpServerChannel m_channel;

		public readonly string Folder = Path.Combine(Path.GetTempPath(), "PritezaServer-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Maps a project path to the client holding it, compared without case, so "P\\A" and
		/// "p\\a" are one lock.
		/// </summary>
		public readonly Dictionary<string, string> Opened = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public readonly List<UpdateItem> Updates = new List<UpdateItem>();
		public readonly List<string> Calls = new List<string>();

		public PritezaServerStandIn()
		{
			Directory.CreateDirectory(Folder);
			IDictionary properties = new Hashtable { { "port", 0 }, { "bindTo", "127.0.0.1" }, { "name", "PritezaServerStandIn" } };
			m_channel = new TcpServerChannel(properties, new BinaryServerFormatterSinkProvider());
			ChannelServices.RegisterChannel(m_channel, false);
			// Marshal comes after RegisterChannel so the object is served on this channel; the
			// first URL given for the URI carries the port the system picked.
			RemotingServices.Marshal(this, "PritezaServer");
			Port = new Uri(m_channel.GetUrlsForUri("PritezaServer")[0]).Port;
		}

		public int Port { get; private set; }

		public override object InitializeLifetimeService()
		{
			// A null lease never expires, so the object stays reachable however long a test waits
			// between calls.
			return null;
		}

		public void Dispose()
		{
			// Disconnecting before unregistering stops new calls before the channel closes; the
			// folder goes last, with its contents.
			RemotingServices.Disconnect(this);
			ChannelServices.UnregisterChannel(m_channel);
			Directory.Delete(Folder, true);
		}

		/// <summary>
		/// Where the server keeps the path of one of its folders.
		/// </summary>
		public string Local(string folder, string path)
		{
			// Empty segments are dropped, so "\\a\\b", "a\\b\\" and "a\\b" all give
			// Folder/folder/a/b, and an empty path gives the folder root.
			return Path.Combine(new[] { Folder, folder }.Concat(path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
		}

		public bool HasWritePermission(string client)
		{
			return true;
		}

		public Dictionary<string, string> GetFiles(string folder, string path)
		{
			string root = Local(folder, string.Empty);
			string local = Local(folder, path);
			IEnumerable<string> files = Directory.Exists(local) ? Directory.GetFiles(local, "*", SearchOption.AllDirectories)
				: File.Exists(local) ? new[] { local } : new string[0];
			using (MD5 md5 = MD5.Create())
			{
				return files.ToDictionary(f => f.Substring(root.Length + 1).Replace(Path.DirectorySeparatorChar, '\\'),
					f => string.Concat(md5.ComputeHash(File.ReadAllBytes(f)).Select(b => b.ToString("x2"))));
			}
		}

		public byte[] ReadFile(string folder, string path)
		{
			return File.ReadAllBytes(Local(folder, path));
		}

		public void WriteFile(string folder, string path, byte[] content, bool append)
		{
			string local = Local(folder, path);
			// Missing parent folders are made first; append adds to an existing file, otherwise
			// the file is created or truncated.
			Directory.CreateDirectory(Path.GetDirectoryName(local));
			using (FileStream stream = new FileStream(local, append ? FileMode.Append : FileMode.Create))
			{
				stream.Write(content, 0, content.Length);
			}
		}

		public void CreateFolder(string folder, string path)
		{
			Directory.CreateDirectory(Local(folder, path));
		}

		public void Delete(string folder, string path)
		{
			string local = Local(folder, path);
			// A folder is removed with its contents; File.Delete does nothing for an absent path,
			// so a file, a folder or neither is handled.
			if (Directory.Exists(local))
			{
				Directory.Delete(local, true);
			}
			File.Delete(local);
		}

		public bool OpenProject(string path, string client)
		{
			if (IsOpenedByAnother(path, client))
			{
				return false;
			}
			// The same client reopening its project just overwrites its own entry.
			Opened[path] = client;
			return true;
		}

		public void CloseProject(string path, string client)
		{
			Opened.Remove(path);
		}

		public bool IsOpenedByAnother(string path, string client)
		{
			// Looks for any open project at or below path that another client holds. Appending the
			// separator to both sides keeps siblings apart: with "P\\A" open by c1, asking for "P"
			// as c2 gives true, since "P\\A\\" starts with "P\\". With only "PA" open, asking for
			// "P" gives false.
			return Opened.Any(o => (o.Key + "\\").StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase) && o.Value != client);
		}

		public List<UpdateItem> GetUpdateItems()
		{
			// Returns the same list that AddUpdateItem fills and that tests read through Updates.
			return Updates;
		}

		public void AddUpdateItem(UpdateItem item)
		{
			Updates.Add(item);
		}

		public bool UpdateSaniPrice(string brandID, string objectID, string orderNumber, float price)
		{
			// The price is appended with float's default formatting in the current culture; tests
			// matching these strings depend on it.
			Calls.Add("UpdateSaniPrice " + brandID + " " + objectID + " " + orderNumber + " " + price);
			return true;
		}

		public void ReplicateSaniPrice(string brandID, string orderNumber, float price)
		{
			Calls.Add("ReplicateSaniPrice " + brandID + " " + orderNumber + " " + price);
		}

		public TrialInfo CanRunTrialApplication(CustomerInformation customerInfo, string trialCode)
		{
			Calls.Add("CanRunTrialApplication " + trialCode);
			// Every licence call is recorded before it refuses: the trial by throwing, the session
			// and login with refusing LoginInfo codes, activation with no codes and the dongle
			// check with a message.
			throw new InvalidOperationException("The licence server refuses the trial.");
		}

		public LoginInfo CanWorkConcurrentSession(CustomerInformation customerInfo)
		{
			Calls.Add("CanWorkConcurrentSession");
			return new LoginInfo(null, LoginInfo.NOTIFY_BLOCK_CONCURRENT_SESSION, "The licence server refuses the session.");
		}

		public LoginInfo Login(CustomerInformation customerInfo)
		{
			Calls.Add("Login " + customerInfo.CustomerID);
			return new LoginInfo(null, LoginInfo.ERROR_InvalidLoginOrPassword, "The licence server refuses the login.");
		}

		public Dictionary<uint, string> GetActivationCodes(CustomerInformation customerInfo, List<uint> addOnIDs)
		{
			Calls.Add("GetActivationCodes");
			return new Dictionary<uint, string>();
		}

		public string CheckSoftwareDongle(CustomerInformation customerInfo)
		{
			Calls.Add("CheckSoftwareDongle");
			return "The licence server knows no software dongle.";
		}
	}
}
