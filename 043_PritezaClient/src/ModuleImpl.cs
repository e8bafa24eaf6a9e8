/*
 * Registers the network client module and, at initialization, publishes the network project,
 * texture, update, price and licence features as named operations, all with an empty description.
 * Project, texture and update operations go straight to NetworkProjects and NetworkUpdates. The
 * price and licence operations go through private adapters here, which unpack the caller's
 * parameter array and forward it to ServerConnection.Server. Only the price adapters and the
 * dongle check catch exceptions. The other licence adapters let a server or cast exception reach
 * the caller.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.MiroTo.OnlineServices;
using Priteza.Web.Services.Model;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::Priteza.PritezaClient.ModuleImpl))]

namespace Priteza.PritezaClient
{
	/// <summary>
	/// The client of the PriteZa Server, the company's network server (settings "NetworkServer..."), used when
	/// the network update server is turned on: network projects and textures, the server's updates and
	/// database setups, sanitary prices, and the licence calls that the server passes on.
	/// </summary>
	public class ModuleImpl : AbstractModule
	{
		public ModuleImpl()
			: base(
				new Guid("{6c1f4e2a-8b3d-4f7e-9a51-2d0c7b94e613}"),
				new Version(1, 0),
				typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
		{
			DisplayName = "PritezaClient";
		}

		protected override void Initialize(IFramework framework)
		{
			RegisterOperations();
		}

		private static void RegisterOperations()
		{
			// One try block holds every registration. A registration that throws skips all later
			// ones and is reported under the method's name.
			try
			{
				Get.OperationManager.Register(new Operation("void PritezaClient::ConnectToServerWithWritePermission(Form)", NetworkProjects.ConnectToServerWithWritePermission, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::UploadProjectToServer(string, string, string)", NetworkProjects.UploadProjectToServer, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::DownloadProject(string)", NetworkProjects.DownloadProject, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::IsLastVersionOfProject(string)", NetworkProjects.IsLastVersionOfProject, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::OpenProject(string)", NetworkProjects.OpenProject, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::CloseProject(string)", NetworkProjects.CloseProject, string.Empty));
				// Both CloseProject signatures share one delegate, so NetworkProjects.CloseProject
				// receives either a single string or a ProjectRecord and a DateTime.
				Get.OperationManager.Register(new Operation("void PritezaClient::CloseProject(ProjectRecord, DateTime)", NetworkProjects.CloseProject, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::CanModifyProject(string)", NetworkProjects.CanModify, string.Empty));
				// The folder signature reuses CanModify, so a folder path gets the same check as a
				// project name. DeleteProjectFolder below likewise reuses DeleteProject.
				Get.OperationManager.Register(new Operation("void PritezaClient::CanDeleteProjectFolder(string)", NetworkProjects.CanModify, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::ExistsProjectOnServer(string)", NetworkProjects.ExistsProjectOnServer, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::DeleteProject(string)", NetworkProjects.DeleteProject, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::DeleteProjectFolder(string)", NetworkProjects.DeleteProject, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::AddProjectFolder(string)", NetworkProjects.AddProjectFolder, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::SynchronizeProjectPreviews(string)", NetworkProjects.SynchronizeProjectPreviews, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::SynchronizeProjectPreviewsInSeparateThread(string)", NetworkProjects.SynchronizeProjectPreviewsInSeparateThread, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::UploadTextureToServer(string, string, string)", NetworkProjects.UploadTextureToServer, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::DeleteTexture(string, string)", NetworkProjects.DeleteTexture, string.Empty));
				// DeleteTextureFolder passes one string while DeleteTexture passes two, so
				// NetworkProjects.DeleteTexture is called with either one or two parameters.
				Get.OperationManager.Register(new Operation("void PritezaClient::DeleteTextureFolder(string)", NetworkProjects.DeleteTexture, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::AddTextureFolder(string)", NetworkProjects.AddTextureFolder, string.Empty));

				Get.OperationManager.Register(new Operation("void PritezaClient::RunPritezaClient()", NetworkUpdates.RunPritezaClient, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::CheckUpdates()", NetworkUpdates.CheckUpdates, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::GetCountAvaiblableNewUpdates()", NetworkUpdates.GetCountAvaiblableNewUpdates, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::GetListAvaiblableTileUpdates()", NetworkUpdates.GetListAvaiblableTileUpdates, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::GetListAvaiblableSaniUpdates()", NetworkUpdates.GetListAvaiblableSaniUpdates, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::UploadDatabaseSetup(string, string)", NetworkUpdates.UploadDatabaseSetup, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::UploadDatabaseSetupFromMarketServer(string, string)", NetworkUpdates.UploadDatabaseSetupFromMarketServer, string.Empty));

				Get.OperationManager.Register(new Operation("void PritezaClient::UpdateSaniPrice(string, string, float)", UpdateSaniPrice, string.Empty));
				// Registered under the "PritezaServer::" prefix rather than this module's, so
				// callers look it up under that name.
				Get.OperationManager.Register(new Operation("void PritezaServer::ReplicateSaniPriceOnAllClients(string, string, float)", ReplicateSaniPriceOnAllClients, string.Empty));

				Get.OperationManager.Register(new Operation("void PritezaClient::CanRunTrialApplication(CustomerInfo)", CanRunTrialApplication, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::CanWorkConcurrentSession(CustomerInfo)", CanWorkConcurrentSession, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::LoginOnPriteza360(CustomerInfo)", LoginOnPriteza360, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::GetActivationCodesSilent(CustomerInfo)", GetActivationCodesSilent, string.Empty));
				Get.OperationManager.Register(new Operation("void PritezaClient::CheckSoftwareDongle()", CheckSoftwareDongle, string.Empty));
			}
			catch (Exception e)
			{
				ErrorManager.Report("PritezaClient::RegisterOperations", e);
			}
		}

		/// <summary>
		/// A client's new price (brand, object, order number, price) to the server; true when the server
		/// took it, and only then is it kept here.
		/// </summary>
		private static object UpdateSaniPrice(params object[] parameters)
		{
			try
			{
				// The parameters are brand, object and order number as strings, then the price.
				// Convert.ToSingle accepts any convertible number, so an int 12 becomes 12f. A
				// missing or non-string parameter throws, is reported, and the call returns false.
				return ServerConnection.Server.UpdateSaniPrice((string)parameters[0], (string)parameters[1], (string)parameters[2], Convert.ToSingle(parameters[3]));
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaClient::UpdateSaniPrice", ex);
				return false;
			}
		}

		/// <summary>
		/// On the server's own program: the price (brand, order number, price) to all clients.
		/// </summary>
		private static object ReplicateSaniPriceOnAllClients(params object[] parameters)
		{
			try
			{
				// Takes three parameters, with no object name. The result is null whether or not
				// the call threw, and a failure is only reported.
				ServerConnection.Server.ReplicateSaniPrice((string)parameters[0], (string)parameters[1], Convert.ToSingle(parameters[2]));
			}
			catch (Exception ex)
			{
				ErrorManager.Report("PritezaServer::ReplicateSaniPriceOnAllClients", ex);
			}
			return null;
		}

		private static object CanRunTrialApplication(params object[] parameters)
		{
			// The second parameter is optional: a one-element array passes null, and a non-string
			// second value also becomes null through "as". With no try block, a server error or a
			// first parameter of another type reaches the caller.
			return ServerConnection.Server.CanRunTrialApplication((CustomerInformation)parameters[0], parameters.Length > 1 ? parameters[1] as string : null);
		}

		private static object CanWorkConcurrentSession(params object[] parameters)
		{
			// The first parameter is cast directly to CustomerInformation, and any exception from
			// the server call reaches the caller. LoginOnPriteza360 below follows the same rule.
			return ServerConnection.Server.CanWorkConcurrentSession((CustomerInformation)parameters[0]);
		}

		private static object LoginOnPriteza360(params object[] parameters)
		{
			return ServerConnection.Server.Login((CustomerInformation)parameters[0]);
		}

		/// <summary>
		/// The activation codes of the add-ons (their IDs) that the licence allows this customer.
		/// </summary>
		private static object GetActivationCodesSilent(params object[] parameters)
		{
			// The customer information is fetched here rather than taken from the parameters.
			// parameters[0] must be a List<uint> of add-on IDs, or the cast throws.
			return ServerConnection.Server.GetActivationCodes(Priteza360Helper.GetCustomerInfo(false), (List<uint>)parameters[0]);
		}

		/// <summary>
		/// Null when the server finds the software dongle valid; else the reason, also when the server
		/// cannot be reached. Runs on the checks' own threads, so it throws nothing.
		/// </summary>
		private static object CheckSoftwareDongle(params object[] parameters)
		{
			try
			{
				// A null return can only come from the server's own answer. Every exception,
				// including a failed connection, is turned into its message string instead.
				return ServerConnection.Server.CheckSoftwareDongle(Priteza360Helper.GetCustomerInfo(false));
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}
	}
}
