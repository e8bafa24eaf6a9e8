using System.Collections.Generic;
using Priteza.CommonInternet.TransferData;
using Priteza.Web.Services.Model;
using Priteza.Web.Services.Model.Activation;

namespace Priteza.PritezaClient
{
	/// <summary>
	/// What the client asks of the PriteZa Server, the company's network server, through .NET Remoting
	/// (the "tcp" or "http" channel of the settings, with SSPI when they turn it on). The server program is
	/// not in the commit; the client is written against this interface, published by the server under
	/// <see cref="ServerConnection.OBJECT_URI"/>. Paths are relative to one of the server's folders and
	/// separated by '\'.
	/// </summary>
	public interface IPritezaServer
	{
		/// <summary>
		/// Whether the client's account may change what the server keeps.
		/// </summary>
		bool HasWritePermission(string client);

		/// <summary>
		/// The files under the path, by their path relative to the folder, each with the MD5 of its
		/// content (hexadecimal); empty when the path does not exist.
		/// </summary>
		Dictionary<string, string> GetFiles(string folder, string path);

		byte[] ReadFile(string folder, string path);

		/// <summary>
		/// Creates the file, or appends to it, with the folders on its path.
		/// </summary>
		void WriteFile(string folder, string path, byte[] content, bool append);

		void CreateFolder(string folder, string path);

		/// <summary>
		/// Deletes the file or the folder with all it holds.
		/// </summary>
		void Delete(string folder, string path);

		/// <summary>
		/// Marks the project as opened for writing by the client; false when another client holds it.
		/// </summary>
		bool OpenProject(string path, string client);

		void CloseProject(string path, string client);

		/// <summary>
		/// Whether a project at the path, or under it, is opened by another client.
		/// </summary>
		bool IsOpenedByAnother(string path, string client);

		/// <summary>
		/// The updates that the server distributes.
		/// </summary>
		List<UpdateItem> GetUpdateItems();

		/// <summary>
		/// Distributes the update, whose URL names its file in the server's updates folder.
		/// </summary>
		void AddUpdateItem(UpdateItem item);

		/// <summary>
		/// The price that a client changed, for the server's catalogue and the other clients.
		/// </summary>
		bool UpdateSaniPrice(string brandID, string objectID, string orderNumber, float price);

		/// <summary>
		/// The price changed on the server, for all clients.
		/// </summary>
		void ReplicateSaniPrice(string brandID, string orderNumber, float price);

		// The licence calls, which the server passes on to the licence server.

		TrialInfo CanRunTrialApplication(CustomerInformation customerInfo, string trialCode);

		LoginInfo CanWorkConcurrentSession(CustomerInformation customerInfo);

		LoginInfo Login(CustomerInformation customerInfo);

		/// <summary>
		/// The activation code of each add-on that the licence allows.
		/// </summary>
		Dictionary<uint, string> GetActivationCodes(CustomerInformation customerInfo, List<uint> addOnIDs);

		/// <summary>
		/// Null when the software dongle is valid, else why not.
		/// </summary>
		string CheckSoftwareDongle(CustomerInformation customerInfo);
	}
}
