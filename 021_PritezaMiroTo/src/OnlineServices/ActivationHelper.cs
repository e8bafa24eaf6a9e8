/*
 * Wraps the licensing-service calls for trial checks, error reports, add-on activation codes,
 * license info, support dates and purchase mail. Most failures come back as values, not
 * exceptions: an "ERROR*<message>" string, false, empty codes or DateTime.MinValue. The trial
 * check and the activation-code lookup run on a Task while the caller spins until the task
 * finishes or the minute limit is reached. Every service call opens a new client from
 * ProxyServicesAccessHelper and disposes it afterwards.
 */
using System;
using System.Collections.Generic;
using Priteza.Web.Services;
using Priteza.Web.Services.Model;
using static Priteza.Framework.Get;
using Priteza.Web.Services.Model.Activation;
using Priteza.Web.Services.Helper;
using Priteza.Framework;
using Priteza.CommonInternet;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Runtime.InteropServices;

namespace Priteza.MiroTo.OnlineServices
{
	public class ActivationHelper
	{
		/// <summary>
		/// Minute limit for the trial-check polling loop. It is compared with the Minutes component
		/// of the elapsed TimeSpan: 1:59 elapsed gives 1 and keeps waiting, while 2:00 gives 2 and
		/// stops.
		/// </summary>
		private static int TASK_TIMEOUT_IN_MINUTES = 2;
		/// <summary>
		/// Same limit, used by the activation-code polling loop.
		/// </summary>
		private static int TASK_TIMEOUT_IN_MINUTES_FOR_ACTIVATION = 2;

		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		public static extern void WaitMessage();

		/// <summary>
		/// Returns the trial code, possibly with a suffix, or "ERROR*&lt;message&gt;". The loop
		/// spins without sleeping, so the calling thread stays busy for up to two minutes. On
		/// timeout it returns the no-connection message and does not cancel the task.
		/// </summary>
		public static string CanRunTrialApplication(string trialCode)
		{
			var result = String.Empty;

			var task = new Task(() => { result = CanRunTrialApplicationInternal(trialCode); });
			task.Start();

			var start = DateTime.Now;
			while (!task.IsCompleted)
			{
				var delta = (DateTime.Now - start).Minutes;
				if (delta >= TASK_TIMEOUT_IN_MINUTES)
				{
					result = "ERROR" + "*" + ControlsStrings.NO_CONNECT_TO_PRITEZA_LICENSE_SERVICE;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Asks the server-protection manager first. Only if that throws and the network update
		/// server is enabled does it retry through OperationManager, whose result is cast with as,
		/// so any other type counts as null. When info stays null, the last captured exception is
		/// thrown into the outer catch; if none was captured, throwing null raises
		/// NullReferenceException there instead.
		/// </summary>
		public static string CanRunTrialApplicationInternal(string trialCode)
		{
			var result = "";
			var error = string.Empty;
			try
			{
				CustomerInformation customerInfo = Priteza360Helper.GetCustomerInfo();
				TrialInfo info = null;
				Exception exceptionUsed = null;
				try
				{
					info = ServerProtection.PriteZaServerProtectionManager.CanRunTrialApplication(customerInfo, trialCode);
				}
				catch (Exception ex)
				{
					exceptionUsed = ex;
				}

				if (exceptionUsed != null && PritezaSettings.EnableUseNetworkUpdateServer)
				{
					try
					{
						info = Priteza.Framework.Get.OperationManager.Execute("void PritezaClient::CanRunTrialApplication(CustomerInfo)", customerInfo, trialCode) as TrialInfo;
					}
					catch (Exception ex)
					{
						exceptionUsed = ex;
					}
				}

				if (info == null)
				{
					throw exceptionUsed;
				}

				result = info.Code;
				// Both change actions save the returned code as the new activation code before
				// tagging it. For example, code "ABC" with ChangeTrialCodeToStandard returns
				// "ABC*CHANGE-CODE". Any other action returns the bare code and leaves settings
				// unchanged.
				if (info.ActionType == TrialActionTypes.ChangeTrialCodeToStandard)
				{
					PritezaSettings.ActivationCode = result;
					result += "*CHANGE-CODE";
				}
				else if (info.ActionType == TrialActionTypes.ChangeTrialCode)
				{
					PritezaSettings.ActivationCode = result;
					result += "*CHANGE-TRIAL-CODE";
				}
			}
			catch (Exception ex)
			{
				error = Priteza360Helper.GetErrorMessage(ex, true, false);
			}

			// An error message replaces any code already set; an empty message leaves the result
			// as it was.
			if (!string.IsNullOrEmpty(error))
			{
				result = "ERROR" + "*" + error;
			}

			return result;
		}

		/// <summary>
		/// Waits at most two minutes; if the report has not finished by then, the initial false is
		/// returned. The internal method catches everything, so Wait does not throw for a failed
		/// report.
		/// </summary>
		public static bool ReportTrialError(string error)
		{
			var result = false;
			var task = new Task(() => { result = ReportTrialErroInternal(error); });
			task.Start();
			task.Wait(60000*2);//2 минуты
			return result;
		}

		/// <summary>
		/// Any failure, including failure to connect, returns false; the client is disposed in
		/// finally in every case.
		/// </summary>
		public static bool ReportTrialErroInternal(string error)
		{
			IDisposablePritezaActivationServiceClient serviceClient = null;
			var result = true;

			try
			{
				serviceClient = ProxyServicesAccessHelper.ConnectToPritezaActivationService();
				CustomerInformation customerInfo = Priteza360Helper.GetCustomerInfo();
				serviceClient.ReportTrialError(customerInfo, error);
			}
			catch 
			{
				result = false;
			}
			finally
			{
				if (serviceClient != null)
				{
					serviceClient.Dispose();
				}
				serviceClient = null;
			}

			return result;
		}

		public static Dictionary<uint, string> GetActivationsCodeSilent(List<uint> addOnIDs, string description = "")
		{
			var customer = Priteza360Helper.GetCustomerInfo();
			return GetActivationsCodeSilent(customer, addOnIDs, description);
		}

		/// <summary>
		/// Maps add-on IDs to decrypted activation codes. On timeout the loop breaks and returns
		/// the empty dictionary created here, unless the task has already replaced it.
		/// </summary>
		public static Dictionary<uint, string> GetActivationsCodeSilent(CustomerInformation customer, List<uint> addOnIDs, string description = "")
		{
			var result = new Dictionary<uint, string>();

			var task = new Task(() => { result = GetActivationCodeSilentInternal(customer, addOnIDs, description); });
			task.Start();

			var start = DateTime.Now;
			while (!task.IsCompleted)
			{
				var delta = (DateTime.Now - start).Minutes;
				if (delta >= TASK_TIMEOUT_IN_MINUTES_FOR_ACTIVATION)
				{
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// An ID missing from the returned map, as after a timeout, gives an empty string.
		/// </summary>
		public static string GetActivationCodeSilent(uint addOnID, string description)
		{
			var idList = new List<uint>();
			idList.Add(addOnID);

			var codes = GetActivationsCodeSilent(idList, description);
			if (codes.ContainsKey(addOnID))
			{
				return codes[addOnID];
			}

			return String.Empty;
		}

		#region Private methods

		/// <summary>
		/// Each code passes through ConvertToTextCode, so a code that cannot be decrypted becomes
		/// an empty string. If connecting or the call throws, every requested ID is added with an
		/// empty string, so callers see empty codes rather than missing keys.
		/// </summary>
		private static Dictionary<uint, string> GetActivationCodeSilentInternal(CustomerInformation customer, List<uint> addOnIDs, string description)
		{
			var result = new Dictionary<uint, string>();

			try
			{
				using (var serviceClient = ProxyServicesAccessHelper.ConnectToPritezaActivationService())
				{
					var activationCodes = serviceClient.GetActivationCodes(customer, addOnIDs, description);

					foreach (var code in activationCodes)
					{
						result.Add(code.Key, ConvertToTextCode(code.Value.Code));
					}
				}
			}
			catch (Exception)
			{
				foreach (var id in addOnIDs)
				{
					result.Add(id, String.Empty);
				}
			}

			return result;
		}

		/// <summary>
		/// Copies the transfer-layer customer into a CustomerInformation, taking the application
		/// name from the running executable's file name and the product fields from
		/// ProductVersionInfo. It then attaches this machine's hardware description and requests
		/// codes through the timed path.
		/// </summary>
		public static Dictionary<uint, string> GetActivationCodes(Priteza.CommonInternet.TransferData.CustomerInfo customerInfo, List<uint> addOnIDs, string descriptions)
		{
			var result = new Dictionary<uint, string>();

			var customerForActivation = new CustomerInformation(
				customerInfo.CustomerID,
				customerInfo.HardwareID,
				customerInfo.UniqueHardwareID,
				customerInfo.Name,
				customerInfo.Company,
				customerInfo.Email,
				customerInfo.LanguageID,
				customerInfo.CountryID,
				customerInfo.DongleSerialNumber,
				false,
				customerInfo.OSVersion,
				System.IO.Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath),
				ProductVersionInfo.ProductName,
				ProductVersionInfo.ProductVersion,
				ProductVersionInfo.ProductName,
				customerInfo.SessionID,
				null);

			customerForActivation.HardwareDescription = Priteza.Framework.Coding.StringCoderHelper.GetHardwareDescription();

			return GetActivationsCodeSilent(customerForActivation, addOnIDs, descriptions);
		}

		/// <summary>
		/// Exceptions from connecting or from the service reach the caller. If settings or user
		/// settings are null, the null-conditional chain gives null and the tag ends right after
		/// the colon.
		/// </summary>
		public static Web.Services.Model.Phototuning.PhototuningLicenseInfo GetVRayLicenseInfo(string description = "")
		{
			Web.Services.Model.Phototuning.PhototuningLicenseInfo licenseInfo = null;
			using (var serviceClient = ProxyServicesAccessHelper.ConnectToPritezaActivationService())
			{
				CustomerInformation customerInfo = Priteza360Helper.GetCustomerInfo();
				customerInfo.Tag = "VRayPoductionRenderMode:" + (PritezaSettings?.CurrentUserSettings?.VRayPoductionRenderMode);
				licenseInfo = serviceClient.GetPhototuningLicenseInfo(customerInfo);
			}

			return licenseInfo;
		}

		/// <summary>
		/// Returns DateTime.MinValue on failure unless throwExcettion is true; in that case the
		/// exception propagates, and the client is still disposed in finally.
		/// </summary>
		public static DateTime GetSupportExpirationDate(bool throwExcettion = false)
		{
			var result = DateTime.MinValue;

			IDisposablePritezaActivationServiceClient serviceClient = null;
			try
			{
				serviceClient = ProxyServicesAccessHelper.ConnectToPritezaActivationService();
				CustomerInformation customerInfo = Priteza360Helper.GetCustomerInfo();
				result = serviceClient.GetSupportExpirationDate(customerInfo);
			}
			catch (Exception ex)
			{
				if (throwExcettion)
					throw ex;

			}
			finally
			{
				if (serviceClient != null)
				{
					serviceClient.Dispose();
				}
				serviceClient = null;
			}

			return result;
		}

		/// <summary>
		/// Exceptions reach the caller; the client is disposed either way.
		/// </summary>
		public static void SendMailBuyLicense()
		{
			using (var serviceClient = ProxyServicesAccessHelper.ConnectToPritezaActivationService())
			{
				CustomerInformation customerInfo = Priteza360Helper.GetCustomerInfo();
				serviceClient.SendMailBuyLicense(customerInfo);
			}
		}

		#region Statics

		/// <summary>
		/// Any decryption failure is swallowed and returned as an empty string.
		/// </summary>
		internal static string ConvertToTextCode(string code)
		{
			try
			{
				var result = Framework.Coding.StringCoderHelper.DecryptString(code);
				return result;
			}
			catch 
			{

			}
			return string.Empty;
		}

		/// <summary>
		/// Several error types share one message: both no-license cases and both installation-limit
		/// cases. Any value not listed falls back to the generic unknown-error text.
		/// </summary>
		internal static string GetErrorMessage(ActivationErrorTypes error)
		{
			if(error == ActivationErrorTypes.Customer_does_not_exist_in_dababase)
			{
				return ControlsStrings.CUSTOMER_ID_IS_NOT_REGISTERED_IN_OUR_DATABASE;
			}
			else if(error == ActivationErrorTypes.Customer_without_licenses)
			{
				return ControlsStrings.YOU_DONT_HAVE_AVAILABLE_LICENCES;
			}
			else if(error == ActivationErrorTypes.No_available_licenses)
			{
				return ControlsStrings.YOU_DONT_HAVE_AVAILABLE_LICENCES;
			}
			else if(error == ActivationErrorTypes.Network_dongle_cannot_use_for_photo_tuning)
			{
				return ControlsStrings.NETWORK_DONGLE_CANNOT_BE_USED_FOR_PHOTO_TUNING_ACTIVATION;
			}
			else if (error == ActivationErrorTypes.Network_dongle_cannot_use_for_trial_version)
			{
				return ControlsStrings.NETWORK_DONGLE_CANNOT_BE_USED_FOR_TRIAL_VERSION;
			}
			else if (error == ActivationErrorTypes.Amount_of_installations_is_zero)
			{
				return ControlsStrings.INSTALLATION_LIMIT_EXCEEDED;
			}
			else if (error == ActivationErrorTypes.Limit_max_installations)
			{
				return ControlsStrings.INSTALLATION_LIMIT_EXCEEDED;
			}
			else if(error == ActivationErrorTypes.Cannot_get_appropriate_license_Perhaps_email_is_wrong)
			{
				return ControlsStrings.CANNOT_GET_LICENSE_CHECK_EMAIL_IN_REGISTRATION_INFO;
			}
			else if (error == ActivationErrorTypes.Support_date_expired)
			{
				return ControlsStrings.SUPPORT_TIME_HAS_EXPIRED;
			}
			else if (error == ActivationErrorTypes.Trial_expired)
			{
				return ControlsStrings.TRIAL_TIME_HAS_EXPIRED;
			}

			return FrameworkStrings.UNKNOWN_ERROR;
		}
		#endregion
		#endregion
	}
}
