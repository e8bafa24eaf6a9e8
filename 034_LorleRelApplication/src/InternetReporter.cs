/*
 * Sends error reports and a program-close notice from the application to an online error-report
 * service. The private constructor of the single instance reads optional proxy settings from the
 * settings file and subscribes to the error manager's receive event. While Enable is true, each
 * received error starts a background thread that first authenticates against the service and then
 * reports the error. Both steps share one protocol client, guarded by a lock. Authentication is
 * remembered in a flag until a changed service address forces a new client.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Globalization;

using Priteza.CommonInternet;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Dongle;
using Priteza.Framework.Edition;
using Priteza.Framework.Util;

namespace LorleRelApplication
{
	public class InternetReporter
	{
		/// <summary>
		/// Gate for every outgoing call. It starts false, so nothing is sent until a caller sets
		/// Enable.
		/// </summary>
		private bool m_enable = false;
		/// <summary>
		/// Set by a successful SimpleAuthentication. It is reset whenever Protocol builds a new
		/// client.
		/// </summary>
		private bool m_isAuthenticatied = false;
		private CustomerInfo m_customerInfo = null;
		private VersionInfo m_pritezaVersionInfo = null;
		private string m_proxyHost = null;
		private int m_proxyPort = 0;
		private ICredentials m_proxyCredentials = null;
		/// <summary>
		/// One client per session: the cookie of SimpleAuthentication authenticates the reports sent
		/// after it. A new address in the settings starts a new session.
		/// </summary>
		private ReportErrorProtocol m_protocol = null;
		private readonly object m_protocolLocker = new object();

		/// <summary>
		/// Creating the single instance during type initialization runs the constructor, which
		/// subscribes to the error event once for the whole process.
		/// </summary>
		private static InternetReporter s_instance = new InternetReporter();
		private InternetReporter()
		{
			string settingsFolder = Framework.Instance.GetSettingsFolder();
			string settingsXML = Framework.Instance.GetSettingsXMLName();
			string settingsFullFileName = Path.Combine(settingsFolder, settingsXML);
			// Stays empty when the settings file is missing, which leaves m_proxyHost null so
			// Protocol connects without a proxy.
			string useCutomProxyStr = string.Empty;
			if (File.Exists(settingsFullFileName))
			{
				useCutomProxyStr = FastSettingsLoader.GetSettingsStringById("UseCustomProxy", settingsFullFileName);
			}
			var settings = Get.PritezaSettings;

			if (!string.IsNullOrEmpty(useCutomProxyStr))
			{
				// Both sides are lowered, so "True", "TRUE" and "true" all enable the custom
				// proxy.
				if (useCutomProxyStr.ToLower() == bool.TrueString.ToLower())
				{
					string proxyHost = FastSettingsLoader.GetSettingsStringById("ProxyHost", settingsFullFileName);
					string portString = FastSettingsLoader.GetSettingsStringById("ProxyPort", settingsFullFileName);
					int port = 3128;
					int.TryParse(portString, out port);
					string userName = FastSettingsLoader.GetSettingsStringById("ProxyUserName", settingsFullFileName);
					string passWord = FastSettingsLoader.GetSettingsStringById("ProxyPassword", settingsFullFileName);
					NetworkCredential cretentails = new NetworkCredential(userName, passWord);
					// A non-null host is what later makes Protocol use the proxy constructor.
					m_proxyHost = proxyHost;
					m_proxyPort = port;
					m_proxyCredentials = cretentails;
				}
			}

			// Errors that the error manager is told to send online reach the service from here.
			ErrorManager.Instance.ReceiveErrorEvent += OnReceiveError;
		}

		private void OnReceiveError(string location, string message, ErrorMessageItem errorMessageItem, string description)
		{
			if (!m_enable)
			{
				return;
			}

			// The exception comes from the error item when one is given. Otherwise the report
			// carries only location and message.
			Error error = new Error(location, message, errorMessageItem == null ? null : errorMessageItem.Exception);
			// Each error gets its own thread, so the caller raising the error never waits on the
			// network. Being a background thread, it does not keep the process alive at exit.
			Thread thread = new Thread(AuthenticationAndReport)
			{
				Priority = ThreadPriority.BelowNormal,
				IsBackground = true
			};

			thread.Start(error);
		}

		/// <summary>
		/// The error-report service at the address in the settings, through the proxy read from
		/// the settings file when it names one.
		/// </summary>
		private ReportErrorProtocol Protocol
		{
			get
			{
				lock (m_protocolLocker)
				{
					string url = Get.PritezaSettings.WebServiceURL;
					// Example: when the settings address changes from one service URL to another,
					// a new client is built and IsAuthenticatied drops to false, so the next
					// AuthenticationInternal logs in again at the new address.
					if (m_protocol == null || m_protocol.Url != url)
					{
						m_protocol = m_proxyHost == null
							? new ReportErrorProtocol(url)
							: new ReportErrorProtocol(url, m_proxyHost, m_proxyPort, m_proxyCredentials);
						IsAuthenticatied = false;
					}

					return m_protocol;
				}
			}
		}

		public bool Enable
		{
			get { return m_enable; }
			set { m_enable = value; }
		}

		public static InternetReporter Instance
		{
			get { return s_instance; }
		}

		private void Report(Object param)
		{
			Error error = param as Error;
			// An error arriving while authentication failed is dropped silently.
			if (error == null || !IsAuthenticatied)
			{
				return;
			}

			try
			{
				Protocol.ReportError(CustomerInfo, VersionInfo, error);
			}
			catch (Exception ex)
			{
				// Not sent online again, or a failing service would report its own failure.
				ErrorManager.Report("InternetReporter::Report", string.Empty, ex, string.Empty, false);
			}
		}

		/// <summary>
		/// Returns at once. The login runs on a below-normal background thread.
		/// </summary>
		public void Authentication()
		{
			if (!m_enable)
			{
				return;
			}

			Thread thread = new Thread(AuthenticationInternal)
			{
				Priority = ThreadPriority.BelowNormal,
				IsBackground = true
			};

			thread.Start();
		}

		private void AuthenticationInternal()
		{
			AuthenticationInternal(false);
		}

		private void AuthenticationInternal(bool forced)
		{
			// Protocol is read before the flag is checked, because a changed address resets the
			// flag there. Otherwise the flag from the old session would skip the login for the new
			// one.
			ReportErrorProtocol protocol = Protocol;
			// With forced true the login is repeated even when already authenticated. The callers
			// here all pass false.
			if (IsAuthenticatied && !forced)
			{
				return;
			}

			try
			{
				// The service answers null when it accepts the customer and version.
				IsAuthenticatied = protocol.SimpleAuthentication(CustomerInfo, VersionInfo) == null;
			}
			catch (Exception ex)
			{
				// A failed login leaves the flag false, so later reports and close notices are
				// skipped until a login succeeds.
				IsAuthenticatied = false;
				ErrorManager.Report("InternetReporter::Authentication", string.Empty, ex, string.Empty, false);
			}
		}

		/// <summary>
		/// Both steps run on the same thread in this order, so Report sees the flag that the login
		/// just set.
		/// </summary>
		private void AuthenticationAndReport(Object param)
		{
			AuthenticationInternal();
			Report(param);
		}

		private bool IsAuthenticatied
		{
			get { return m_isAuthenticatied; }
			set { m_isAuthenticatied = value; }
		}

		private CustomerInfo CustomerInfo
		{
			get
			{
				// The object is assembled from user settings, hardware and dongle data and the
				// environment. It is returned without being stored, so each read builds it anew
				// from the current values.
				if (m_customerInfo == null)
				{
					string customerID = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
					string hardwareID = StringCoderHelper.GetHardwareID();
					string custName = Get.PritezaSettings.CurrentUserSettings.CurrentName;
					string custCompany = Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
					string custEmail = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;
					DongleInfo di = new DongleInfo();
					// Serial number and developer ID joined by '#', for example "1234#56".
					string dongleSN = di.SerialNumber + "#" + di.DeveloperID;
					string languageCulture = Get.PritezaSettings.CurrentUserSettings.CurrentLanguage;
					string OsVersion = Environment.OSVersion.VersionString;
					if (Environment.Is64BitOperatingSystem)
					{
						// The OS text gains " (x64)" on a 64-bit system and then the virtual
						// machine name when one is detected.
						OsVersion += " (x64)";
					}
					string virtualMachineName = string.Empty;
					if (StringCoderHelper.IsVirtualMachine(out virtualMachineName))
					{
						OsVersion += "  VirtualMachine - " + virtualMachineName;
					}

					bool isVisSafeUsed = false;
					bool is3DFacadeUsed = false;
					bool isPicturesCreated = false;

					string country = RegionInfo.CurrentRegion.Name;
					string winUserName = Environment.UserDomainName + "\\" + Environment.UserName;
					string winMachineName = Environment.MachineName;

					return new CustomerInfo(
						customerID,
						hardwareID,
						String.Empty,
						custName,
						custCompany,
						custEmail,
						languageCulture,
						country,
						dongleSN,
						OsVersion,
						ApplicationSession.SessionID, // aktualle Id für App.Instanz
						isVisSafeUsed,
						is3DFacadeUsed,
						isPicturesCreated);


				}
				return m_customerInfo;
			}
		}

		private VersionInfo VersionInfo
		{
			get
			{
				// Built on first use and reused afterwards, since product name and version do not
				// change while running.
				if (m_pritezaVersionInfo == null)
				{

					Priteza.CommonInternet.TransferData.Version appVers = Priteza.CommonInternet.TransferData.Version.FromString(ProductVersionInfo.ProductVersion);

					string appName = ProductVersionInfo.ProductName;

					VersionType type = VersionType.Application;

					m_pritezaVersionInfo = new VersionInfo(appName, appVers, type, appName);
				}
				return m_pritezaVersionInfo;
			}
		}

		public void ReportProgramClose()
		{
			// Unlike the other threads this one is a foreground thread, so the process stays alive
			// until the close notice is sent or fails.
			Thread thread = new Thread(ReportProgramCloseInternal);
			thread.Start();
		}

		private void ReportProgramCloseInternal()
		{
			// Checked on the new thread, so the value of Enable at that moment decides.
			if (!m_enable)
			{
				return;
			}

			AuthenticationInternal();
			if (!IsAuthenticatied)
			{
				return;
			}

			try
			{
				Protocol.ReportProgramClose(CustomerInfo, VersionInfo);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("InternetReporter::ReportProgramClose", string.Empty, ex, string.Empty, false);
			}
		}
	}
}
